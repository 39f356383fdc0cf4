/*
 * Drives the shower nozzle that rinses paint off the character's face. During a drag the nozzle
 * follows the pointer, and the showerhead reports collision bounds back here. Each report is
 * projected to a screen point and raycast onto the head collider. A hit erases paint at that UV,
 * fades in a water overlay and removes nearby targets from SpaData.Instance.m_NozzlePos. When
 * fewer than two targets remain, the category is marked finished, and the drag end then dispatches
 * the next signal; otherwise the nozzle slides back to showPos.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TabTale;
using ZenmeNia;
using Game;

public class GameSpaNozzleItemView : GameView {

	#region Property
	[Inject]
	public SpaCategorySignal m_CategorySignal{ get; set;}
	[Inject]
	public SpaNextSignal m_NextSingal { get; set; }
	/// <summary>
	/// Re-reads CharacterControl.DetailPaintKit on every access, so it always uses the kit the
	/// character holds at that moment.
	/// </summary>
	private TallenorMakeupPaintKit PaintKit{ get{ m_PaintKit = SpaData.CharacterControl.DetailPaintKit; return m_PaintKit; } }
	private float m_ShowDistance;
	private Camera mainCamera;
	#endregion

	#region Value
	[SerializeField]
	private SpaCategory m_Category;
	[SerializeField]
	private TallenorMakeupShowerhead waterShowerhead;
	public Transform rayPos;
	public Vector3 shootPos;
	[HideInInspector]
	public Vector3 showPos = new Vector3 (0.14f,1.097f,0.381f);
	private Vector3 hidePos = new Vector3 (-0.6f,1.097f,0.381f);
	[SerializeField]
	private float offset = 0.42f;
	private Vector3 lastPoint = Vector3.zero;
	public Texture2D eraseMask;
	private Material paintWaterMat;
	private Material waterMat;
	private bool isCategoryFinished;

	private Collider m_Collider;
	private TallenorMakeupPaintKit m_PaintKit;
	private TallenorMakeupBrush m_TallenorMakeupBrush = null;

	#endregion

	#region Basic

	protected override void OnRegister() {
		base.OnRegister ();
		// Computed once, from the positions held at registration; MoveTo divides by it so that a
		// full show-to-hide trip lasts 0.5 seconds.
		m_ShowDistance = Vector3.Distance(showPos, hidePos);
	}

	protected override void AddListeners() {
		base.AddListeners();
		m_CategorySignal.AddListener(OnChangeCategory);
	}

	protected override void RemoveListeners() {
		base.RemoveListeners();
		m_CategorySignal.RemoveListener(OnChangeCategory);
	}

	protected override void Start(){
		base.Start();
		m_Collider = GetComponent<Collider>();
		mainCamera = Camera.main;
		m_TallenorMakeupBrush = new TallenorMakeupBrush(eraseMask);
		if (waterShowerhead == null) {
			waterShowerhead = GetComponentInChildren<TallenorMakeupShowerhead>();
		}
		// Showerhead collisions come back through this callback into ProcessMakeupUpdate.
		waterShowerhead.OnShowerCollision = OnShowerCollision;
	}

	protected override void OnDestroy(){
		base.OnDestroy();
		Resources.UnloadAsset(paintWaterMat);
		Destroy(waterMat);
		paintWaterMat = null;
		waterMat = null;

	}
	#endregion

	void OnShowerCollision(Bounds pBounds){
		// The screen point keeps the camera depth in z, which also counts in ProcessMakeupUpdate's
		// distance check.
		Vector3 tBoundsScreenPos = Camera.main.WorldToScreenPoint(pBounds.center);
		ProcessMakeupUpdate(tBoundsScreenPos);
	}


	private bool initWaterMat = false;
	/// <summary>
	/// Returns before setting initWaterMat when CharacterControl is null, so a later drag retries.
	/// The loaded material is instantiated so alpha changes touch only the copy. The extended
	/// materials array is assigned back to the renderer, and the overlay starts hidden.
	/// </summary>
	void InitPaintData(){
		if (SpaData.CharacterControl == null) {
			return;
		}
		if (initWaterMat) {
			return;
		}
		initWaterMat = true;
		string tFile = "Spa/spa_water_002";
		paintWaterMat = Resources.Load(tFile, typeof(Material)) as Material;
		waterMat = Instantiate(paintWaterMat);
		Renderer ren = SpaData.CharacterControl.HeadCollider.gameObject.GetComponent<Renderer>();
		var oldMats = new List<Material>(ren.materials);
		oldMats.Add(waterMat);
		ren.materials = oldMats.ToArray();
		HideWater();
	}

	/// <summary>
	/// Alpha rises by 0.5 per second of frame time and is clamped to 0..1, so about two seconds of
	/// steady hits reach full opacity; pAdd false forces it to 0.
	/// </summary>
	void AddWaterColorAlpha(bool pAdd = true){
		if (waterMat == null) {
			return;
		}
		Color tempColor = waterMat.color;
		tempColor.a += Time.deltaTime * 0.5f;
		tempColor.a = Mathf.Clamp(tempColor.a,0f,1f);
		if (pAdd == false) {
			tempColor.a = 0f;
		}
		waterMat.color = tempColor;
	}
		
	/// <summary>
	/// Only Cleanser and Mask switch the canvas layer; other categories keep the kit's current
	/// layer, but every call sets erase mode with the mask brush at size 180.
	/// </summary>
	void InitEraseData(){
		switch (m_Category) {
		case SpaCategory.Cleanser:
			PaintKit.SetCurrentCanvasLayer(m_Category.GetPaintLayer());
			break;
		case SpaCategory.Mask:
			PaintKit.SetCurrentCanvasLayer(m_Category.GetPaintLayer());
			break;
		default:
			break;

		}

		PaintKit.IsEraseMode = true;
		PaintKit.CurrentBrush = m_TallenorMakeupBrush;
		PaintKit.CurrentBrush.SetSize(180);

	}

	#region UI
	public void DragStart(){
		transform.localEulerAngles = new Vector3 (0f, 170f, 0f);
		TallenorAudio.PlayOnTarget(gameObject,TallenorAudioID.Hair_Salon_Shower_Head,true);
	}


	/// <summary>
	/// A negative z parks the nozzle at showPos and stops the shower. The first frame of a running
	/// drag faces the camera, closes the eyes, starts the shower and sets up paint and erase.
	/// lastPoint is reset so the first hit always counts.
	/// </summary>
	public void OnDrag(Vector3 pScreenPos){
		if (pScreenPos.z < 0) {
			transform.localPosition = showPos;
			waterShowerhead.ShowerEnd();
			SpaData.CharacterControl.SetEyeOpenEnable(true);
			transform.localEulerAngles = new Vector3 (0f, -180f, 0f);
			return;
		}
		if (!waterShowerhead.ShowerIsRunning) {
			SpaData.CharacterControl.FaceToCamera();
			SpaData.CharacterControl.SetEyeOpenEnable(false);
			waterShowerhead.ShowerStart();
			InitPaintData();
			InitEraseData();
			lastPoint = Vector3.zero;
		}
		// ScreenToWorldPoint reads z as distance from the camera, so the nozzle stays offset units
		// in front of it.
		pScreenPos.z = offset;
		transform.position = mainCamera.ScreenToWorldPoint(pScreenPos);
	}

	/// <summary>
	/// The Finished path is handled by SpaCategoryControl.SetNext, which hides the nozzle and
	/// advances.
	/// </summary>
	public void DragEnd(){
		SpaData.CharacterControl.SetEyeOpenEnable(true);
		TallenorAudio.StopOnTarget(gameObject);
		if (isCategoryFinished) {
			SpaData.CharacterControl.DetailPaintKit.ResetCurrentLayer();
			m_NextSingal.Dispatch(m_Category);
		} else {
			Show();
		}
	}

	void ProcessMakeupUpdate(Vector3 pPropPoint){
		// Skips points within 2 units of the last processed one (squared distance under 4): moving
		// from (100,100) to (101,101) gives 2 and is skipped, while (103,100) gives 9 and is
		// processed.
		if (durationTime > Time.time) {
			return;
		}
		if (Vector3.SqrMagnitude(pPropPoint - lastPoint) < 4f) {
			return;
		}
		lastPoint = pPropPoint;
		Ray ray = Camera.main.ScreenPointToRay(pPropPoint);
		Collider tHeadCollider = SpaData.CharacterControl.HeadCollider;
		RaycastHit hit;
		// A hit within 5 units erases at the hit UV; a miss ends the current stroke.
		if (tHeadCollider.Raycast(ray,out hit,5f)) {
			PaintKit.Paint(hit.textureCoord);
			AddWaterColorAlpha();
			CheckHitOverPos(hit.textureCoord);
		}else{
			PaintKit.PaintEnd();
		}
	}


	private void CheckHitOverPos(Vector2 pTargetPos){
		// While m_PaintPosList has entries, this only re-runs InitCleanserData and removes no
		// targets.
		if (SpaData.Instance.m_PaintPosList.Count > 0) {
			SpaData.Instance.InitCleanserData();
			return;
		}
		if (SpaData.Instance.m_NozzlePos.Count < 2) {
			// The flag makes the reset and face effect happen once per category.
			if (isCategoryFinished == false) {
				isCategoryFinished = true;
				SpaData.CharacterControl.DetailPaintKit.Reset();
				SpaData.CharacterControl.PlayFaceEffect();
			}
			return;
		}
		for (int i = 0; i < SpaData.Instance.m_NozzlePos.Count; i++) {
			// Removes at most one target per hit, the first within 0.1 UV: a target at (0.5,0.5)
			// and a hit at (0.55,0.58) give 0.0089, under 0.01.
			if (Vector2.SqrMagnitude(SpaData.Instance.m_NozzlePos[i] - pTargetPos) < 0.01f) {
				SpaData.Instance.m_NozzlePos.RemoveAt(i);
				break;
			}
		}
	}

	private float durationTime = 0f;
	void ShowOrHidePlateEvent(bool pShow,SpaCategory pCategoryType){
		m_Category = pCategoryType;
		HideWater();
	}

	private void HideWater(){
		if (waterMat == null) {
			return;
		}
		Color tempColor = waterMat.color;
		tempColor.a = 0;
		waterMat.color = tempColor;
	}

	public bool IsTouch(){
		return CCCollider.IsTouchCollider (Camera.main, m_Collider);
	}

	/// <summary>
	/// endAction runs after the slide ends; SpaCategoryControl uses it to switch category once the
	/// nozzle is away.
	/// </summary>
	public void Hide(System.Action endAction = null){
		waterShowerhead.ShowerEnd();
		StartCoroutine (MoveTo(hidePos, endAction));
	}

	public void Show(){
		if (waterShowerhead != null) {
			waterShowerhead.ShowerEnd();
		}
		transform.localEulerAngles = new Vector3 (0f, 180f, 0f);
		StartCoroutine(MoveTo(showPos));
	}

	void OnChangeCategory(SpaCategory category){
		HideWater();
		SetCategory (category);
	}

	public void SetCategory(SpaCategory category){
		// Cleared so every new category must be completed again before DragEnd advances.
		isCategoryFinished = false;
		m_Category = category;
	}

	/// <summary>
	/// The collider is off during the slide, so IsTouch cannot start a drag mid-move. Duration
	/// scales with distance: half the show-to-hide span takes 0.25 seconds.
	/// </summary>
	IEnumerator MoveTo(Vector3 pos,System.Action endAction = null){
		if (m_Collider != null) {
			m_Collider.enabled = false;
		}
		LeanTween.cancel(gameObject);
		float moveTime = 0.5f * Vector3.Distance(transform.localPosition, pos) / m_ShowDistance;
		LeanTween.moveLocal(gameObject, pos, moveTime).setEase(LeanTweenType.easeOutQuad);
		yield return new WaitForSeconds(moveTime);
		if (m_Collider != null) {
			m_Collider.enabled = true;
		}
		if (endAction != null) {
			endAction();
		}
	}
	#endregion

}
