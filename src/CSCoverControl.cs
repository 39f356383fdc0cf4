/*
 * Switches the scene between a plain background and a chosen photo cover, in response to two
 * injected signals. The start-selected signal picks a sprite by index. It shows that sprite on the
 * UI image, copies its texture onto the curtain object's material and swaps the plain curtain for
 * the photo curtain. The cover-show signal shows the selected cover image and hides the plain
 * background, or the reverse.
 */
using UnityEngine;
using UnityEngine.UI;
using TabTale;
using ZenmeNia;

public class CSCoverControl : TabTale.GameView
{
	[SerializeField] private GameObject curtainGameobject;
	[SerializeField] private GameObject normalCurtain;
	[SerializeField] private Sprite[] m_PhotoCoverArray;
	[SerializeField] private GameObject m_Nomal_Bg;
	[SerializeField] private Image m_SelectedCover;

	[Inject] public CSCoverShowSingal m_CoverShowSingal { get; set; }

	[Inject] public CSStartSelectedSingal m_SelectedSingal { get; set; }

	protected override void AddListeners()
	{
		base.AddListeners();
		m_CoverShowSingal.AddListener(SetCoverEnable);
		m_SelectedSingal.AddListener(SetPhotoCover);
	}

	protected override void RemoveListeners()
	{
		base.RemoveListeners();
		m_CoverShowSingal.RemoveListener(SetCoverEnable);
		m_SelectedSingal.RemoveListener(SetPhotoCover);
	}

	/// <summary>
	/// The photo curtain starts hidden and the plain curtain shown, so no photo appears until a
	/// selection signal arrives.
	/// </summary>
	protected override void Start()
	{
		base.Start();
		if (curtainGameobject != null)
		{
			curtainGameobject.SetActive(false);
		}

		if (normalCurtain != null)
		{
			normalCurtain.SetActive(true);
		}
	}

	public void SetCoverEnable(bool enable)
	{
		if (m_SelectedCover != null)
		{
			m_SelectedCover.gameObject.SetActive(enable);
		}
		m_Nomal_Bg.SetActive(!enable);
	}

	private void SetPhotoCover(int index, bool lockstate)
	{

		// An index outside the sprite array is ignored, which leaves the current cover and both
		// curtains unchanged; lockstate is not read.
		if (index < 0 || index >= m_PhotoCoverArray.Length)
		{
			return;
		}

		m_SelectedCover.sprite = m_PhotoCoverArray[index];

		if (curtainGameobject != null)
		{
			curtainGameobject.SetActive(true);
			// Renderer.material gives this renderer its own material instance, so other objects
			// that share the material keep their texture.
			curtainGameobject.GetComponent<Renderer>().material.SetTexture("_MainTex",
			                                                               m_PhotoCoverArray[index].texture);
		}
		if (normalCurtain != null)
		{
			normalCurtain.SetActive(false);
		}

	}
}
