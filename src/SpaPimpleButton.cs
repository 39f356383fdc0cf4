/*
 * Pimple tool that works in two modes, chosen by m_category: swabbing or treating pimples. While
 * the player drags, it raycasts the head collider under the icon and takes the texture coordinate
 * of the hit. When that coordinate lands close enough to an unhandled entry in SpaData's pimple
 * positions, it stamps the mark on the shared paint kit and records that index on the character.
 * The task counts as done only when seven swabs and seven pimples are both recorded.
 */
using UnityEngine;

public class SpaPimpleButton : SpaDragButton {

	[SerializeField]
	private GameObject m_Shadow;

	[SerializeField]
	private SpaCategory m_category;

	[SerializeField]
	public Texture2D brushMask;

	[SerializeField]
	public Texture2D canvasMask;


	private MeshCollider m_TargetCollider;
	private ZenmeNia.TallenorMakeupPaintKit m_MainMakeupKit;
	private ZenmeNia.TallenorMakeupPattern m_Patten;
	private bool m_Finished = false;

	/// <summary>
	/// The pattern is built once here, with canvasMask in BrushArea fill mode, and reused on every
	/// press.
	/// </summary>
	protected override void Start () {
		base.Start();
		m_TargetCollider = SpaData.CharacterControl.HeadCollider;
        m_Patten = new ZenmeNia.TallenorMakeupPattern (canvasMask, ZenmeNia.TallenorMakeupPattern.FillMode.BrushArea);
    }

    /// <summary>
    /// The main paint kit is shared, so it is set up again on each press to make sure this tool's
    /// layer, pattern and brush are active.
    /// </summary>
    protected override void OnButtonPress(bool press)
    {
        base.OnButtonPress(press);
        if (press)
        {

            InitMainMakeupKitData();
        }
    }

    void InitMainMakeupKitData()
    {
        m_MainMakeupKit = SpaData.CharacterControl.MainPaintKit;
        m_MainMakeupKit.SetCurrentCanvasLayer(m_category.GetPaintLayer());
        m_MainMakeupKit.CurrentPattern = m_Patten;
        // Brush size is fixed at 32 by 32.
        m_MainMakeupKit.CurrentBrush.Size = new Vector2(32.0f, 32.0f);

    }

	protected override void OnCCDragStart(UnityEngine.EventSystems.PointerEventData eventData) {
		base.OnCCDragStart(eventData);
		m_Shadow.SetActive (false);
		// Records whether the task was already done at drag start, so the end-of-drag signal is
		// sent only when this drag completes it.
		m_Finished = IsFinished ();
		SpaData.CharacterControl.ShowPimpleGuide (m_category);
		SpaData.CharacterControl.FaceToCamera();
		SpaData.Instance.canDrag = false;
	}


	protected override void OnCCDragMove(UnityEngine.EventSystems.PointerEventData eventData) {
		base.OnCCDragMove(eventData);
		Paint ();
    }


	protected override void OnCCDragEnd(UnityEngine.EventSystems.PointerEventData eventData) {
		base.OnCCDragEnd(eventData);
		m_Shadow.SetActive (true);
        SpaData.Instance.canDrag = true;

		if (!m_Finished && IsFinished ()) {
			// Dispatches SpaCategory.Pimple in either mode, not m_category.
			m_NextSingal.Dispatch (SpaCategory.Pimple);
		}
		SpaData.CharacterControl.HidePimpleGuide ();
   
    }

	void Paint()
	{
		Vector3 screenPos = CCTool.GetUIToScreenPos(m_Icon.transform.position);
		RaycastHit hit = CCCollider.GetColliderHit (m_TargetCollider, screenPos);
        if (hit.collider != null)
        {

			// Records the state before painting, so the face effect plays only on the stroke that
			// completes both sets.
			bool finished = IsFinished ();

            switch (m_category)
            {

			case SpaCategory.PimpleSwab:
				{
					PaintSwab (hit.textureCoord, screenPos);
				}
				break;
			case SpaCategory.Pimple:
				{
					PaintZhen (hit.textureCoord, screenPos);
				}
				break;
              
            }

			if (!finished && IsFinished ()) {
				SpaData.CharacterControl.PlayFaceEffect();
			}

		}
	}

	/// <summary>
	/// Handles at most one pimple per call. It skips indices already treated, and the first
	/// remaining one within range is stamped and recorded, plays the pain face and refreshes the
	/// guide.
	/// </summary>
	void PaintZhen(Vector2 pTargetPos, Vector3 screenPos)
	{
		int count = SpaData.Instance.m_PimplePos.Length;
		for (int i = 0; i < count; i++) {
			if (SpaData.CharacterControl.ContainsPimpleZhen(i))
				continue;


			Vector2 markPixelPos = SpaData.Instance.m_PimplePos[i];
			// A squared distance under 0.001 means the hit is within about 0.032 of the pimple in
			// texture coordinates.
			if (Vector2.SqrMagnitude (markPixelPos - pTargetPos) < 0.001f) {
				ZenmeNia.TallenorAudio.PlaySound (Game.TallenorAudioID.Spa_Pimple, false);
				m_MainMakeupKit.Paint (markPixelPos);
				// PaintEnd follows Paint at once, so each pimple gets a single stamp rather than a
				// stroke.
				m_MainMakeupKit.PaintEnd ();
				SpaData.CharacterControl.AddPimple (i);
                SpaData.Instance.m_CharacterControl.spaAnimtion.Play(SpaData.Instance.CA_Face_Pain);
				SpaData.CharacterControl.ShowPimpleGuide (m_category);

				break;

			}
		}

	}

	/// <summary>
	/// Same matching as PaintZhen, but it checks and records swab indices and plays no pain
	/// animation.
	/// </summary>
	void PaintSwab(Vector2 pTargetPos, Vector3 screenPos)
	{
		int count = SpaData.Instance.m_PimplePos.Length;
		for (int i = 0; i < count; i++) {
			if (SpaData.CharacterControl.ContainsPimpleSwab(i))
				continue;
			
			Vector2 markPixelPos = SpaData.Instance.m_PimplePos[i];
			if (Vector2.SqrMagnitude (markPixelPos - pTargetPos) < 0.001f) {
				ZenmeNia.TallenorAudio.PlaySound (Game.TallenorAudioID.Spa_PimpleSwab, false);
				m_MainMakeupKit.Paint (markPixelPos);
				m_MainMakeupKit.PaintEnd ();
				SpaData.CharacterControl.AddPimpleSwab (i);
				SpaData.CharacterControl.ShowPimpleGuide (m_category);
				break;
			}
		}
	}

	bool IsFinished(){
		if (SpaData.CharacterControl.m_PimpleSwabData.Count == 7 && SpaData.CharacterControl.m_PimpleData.Count == 7) {
			return true;
		}
		return false;
	}


}
