/*
 * Takes a cropped screenshot from the main camera, shows it in a UI image, writes it as a PNG to
 * the temporary cache and animates the photo into place. TakeShoot runs the capture first, then
 * waits for the animation coroutine. The capture is wrapped in cover-show dispatches of true and
 * then false, so listeners can show the selected cover for the rendered frame and hide it
 * afterwards. The captured texture belongs to this view and is destroyed when the view is
 * disabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TabTale;
using ZenmeNia;

public class CoverShootPhotoView : TabTale.GameView
{
	[SerializeField] private CoverPhotoID m_PhotoID;
	[SerializeField] private GameObject m_Selected;
	[SerializeField] private Image m_Photo;
	private Texture2D m_ShotTexture;
	private string m_SavePath;

	public Image Photo {
		get {
			return m_Photo;
		}
	}

	public string SavePath {
		get {
			return m_SavePath;
		}
		set {
			m_SavePath = value;
		}
	}

	public CoverPhotoID PhotoID {
		get {
			return m_PhotoID;
		}
	}

	protected override void Start()
	{
		base.Start();
		// The controller is fetched in Start, so TakeShoot must not run before Start, or DelayMove
		// dereferences null.
		m_MainControl = TallenorMainController.Instance;
	}

	private TallenorMainController m_MainControl { get; set; }

	[Inject]
	public CSCoverShowSingal m_CoverShowSingal{get;set;}

	public IEnumerator TakeShoot()
	{
		CaptureScreenshot();
		yield return StartCoroutine(DelayMove());
	}

	private void CaptureScreenshot()
	{
		m_CoverShowSingal.Dispatch(true);

		float ratio = 0.6694915f;
		m_ShotTexture = CoverShootPhotoView.GetScreenShotWithRatio(ratio);

		m_Photo.sprite = CCTool.TextureToSprite(m_ShotTexture);
		byte[] bytes = m_ShotTexture.EncodeToPNG();
		
		// The file name includes the value of CCTool.GetTime, so successive shots get distinct
		// paths as long as that value changes; SavePath exposes the last path written.
		string FilePath = string.Format("{0}/shot_{1}.png", Application.temporaryCachePath, CCTool.GetTime());
		System.IO.File.WriteAllBytes(FilePath, bytes);
		m_SavePath = FilePath;
		bytes = null;

		m_CoverShowSingal.Dispatch(false);

	}

	private IEnumerator DelayMove()
	{
		// Touch input stays disabled for the 1.1 seconds of animation (0.3 + 0.3 + 0.25 + 0.25)
		// and is restored at the end.
		m_MainControl.TouchEnable = false;
		// Centres the photo on screen through the UI camera. It then pulses from 1.5 to 2.0 and
		// back, and finally shrinks to 0.4 while sliding to its parent's origin and spinning a
		// full turn.
		m_Photo.transform.position = TallenorMainController.UICamera.ScreenToWorldPoint(new Vector3(Screen.width / 2,
		                                                                                               Screen.height / 2, 0));
		m_Photo.transform.localScale = Vector3.one * 1.5f;
		m_Photo.gameObject.SetActive(true);

		LeanTween.scale(m_Photo.gameObject, Vector3.one * 2.0f, 0.3f);
		yield return new WaitForSeconds(0.3f);
		LeanTween.scale(m_Photo.gameObject, Vector3.one * 1.5f, 0.3f);
		yield return new WaitForSeconds(0.3f);

		LeanTween.moveLocal(m_Photo.gameObject, Vector3.zero, 0.5f);
		LeanTween.scale(m_Photo.gameObject, Vector3.one * 0.4f, 0.5f);
		LeanTween.rotateZ(m_Photo.gameObject, 180.0f, 0.25f);
		yield return new WaitForSeconds(0.25f);
		LeanTween.rotateZ(m_Photo.gameObject, 360f, 0.25f);
		yield return new WaitForSeconds(0.25f);
		GetComponentInChildren<ParticleSystem>().Play();
		m_MainControl.TouchEnable = true;
		
		SetSelectedEnable(true);
	}

	public void SetSelectedEnable(bool enable)
	{
		m_Selected.SetActive(enable);
	}

	protected override void OnDisable ()
	{
		base.OnDisable ();
		m_Photo.sprite = null;

		// Clears the sprite reference first, then destroys the texture to free its native memory,
		// which garbage collection does not release for Unity objects.
		if (m_ShotTexture != null)
		{
			Destroy(m_ShotTexture);
			m_ShotTexture = null;
		}
	}

	public static Texture2D GetScreenShotWithRatio(float ratio, Camera pCamera = null, TextureFormat texureformat = TextureFormat.RGB24)
	{
		if (pCamera == null)
		{
			pCamera = Camera.main;			
		}

		float screenRatio = (float)Screen.width / (float)Screen.height;
		// When the screen is wider than ratio, the capture keeps the full screen height; otherwise
		// it keeps the full width. For a 1024x768 screen, 1.333 > 0.6694915, so the width becomes
		// (int)(768 * 0.6694915) = 514 and the height stays 768.
		bool orgBigger = screenRatio > ratio;
		
		int _pixelWidth = Screen.width * 1;
		int _pixelHeight = Screen.height * 1;
		if (orgBigger)
		{
			_pixelWidth =  (int)(_pixelHeight * ratio);
		}
		else 
		{
			_pixelHeight = (int)(_pixelWidth / ratio);
		}

		var result = new Texture2D (_pixelWidth, _pixelHeight, texureformat, false);
		RenderTexture rt = new RenderTexture(_pixelWidth, _pixelHeight, 24);
		// Renders the camera into a temporary render texture of the target size. ReadPixels copies
		// from the active render target into the CPU texture, then both targets are restored and
		// the render texture is freed. Apply uploads the copied pixels.
		pCamera.targetTexture = rt;
		pCamera.Render();
		RenderTexture.active = rt;
		result.ReadPixels(new Rect(0, 0, _pixelWidth, _pixelHeight), 0, 0);
		pCamera.targetTexture = null;
		RenderTexture.active = null;
		rt.Release();
		GameObject.Destroy (rt);
		result.Apply();

		return result;
	}
}
