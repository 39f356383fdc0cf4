/*
 * Pouch tool that paints continuously over the head while dragged. It also marks each pouch
 * position in SpaData's pouch data that the brush passes near. Start clears that data and takes
 * the character's main paint kit. Once every position is marked, the pouch textures are erased,
 * the face effect plays and further painting stops. After that, every drag that ends dispatches
 * m_category.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpaPouchButton : SpaDragButton {

	[SerializeField]
	private GameObject m_Shadow;

	[SerializeField]
	public Texture2D brushMask;

	[SerializeField]
	public Texture2D canvasMask;



	private Collider m_TargetCollider;
    private ZenmeNia.TallenorMakeupPaintKit m_MainMakeupKit;

	private bool m_Finished = false;


	[SerializeField]
	private SpaCategory m_category;

	protected override void Start () {

		base.Start();


		m_TargetCollider = SpaData.CharacterControl.HeadCollider;
        // Clears the shared pouch progress when the tool starts, so each time the tool appears the
        // task begins again.
        SpaData.Instance.m_PouchData.Clear();

		m_MainMakeupKit = SpaData.CharacterControl.MainPaintKit;
	
    }

	protected override void OnCCDragStart(UnityEngine.EventSystems.PointerEventData eventData) {
		base.OnCCDragStart(eventData);
		if(m_Shadow != null)
			m_Shadow.SetActive (false);
		SpaData.CharacterControl.FaceToCamera();
		SpaData.CharacterControl.SetEyeOpenEnable(false);
		SpaData.Instance.canDrag = false;

        SpaData.CharacterControl.ShowPouchGuide();

        ZenmeNia.TallenorAudio.PlayOnTarget (gameObject, Game.TallenorAudioID.Spa_Pouch, true);
    }


	protected override void OnCCDragMove(UnityEngine.EventSystems.PointerEventData eventData) {
		base.OnCCDragMove(eventData);
        if (m_Finished == false) {
		    
    		// m_Finished blocks any painting after completion.
    		Paint ();
        }
	}


	protected override void OnCCDragEnd(UnityEngine.EventSystems.PointerEventData eventData) {
		base.OnCCDragEnd(eventData);

		SpaData.Instance.canDrag = true;
		SpaData.CharacterControl.SetEyeOpenEnable(true);
		SpaData.CharacterControl.spaAnimtion.Play (SpaData.Instance.CA_Spa_Standby_Loop);
		if(m_Shadow != null)
			m_Shadow.SetActive (true);
		
		if (m_Finished == true) {
			m_NextSingal.Dispatch(m_category);
        }
        ZenmeNia.TallenorAudio.StopOnTarget (gameObject);

        // Closes the current stroke, so the next drag starts a new one instead of joining up with
        // this one.
        m_MainMakeupKit.PaintEnd();


        SpaData.CharacterControl.HidePouchGuide();
    }

	/// <summary>
	/// Paint is called without PaintEnd on each move, so the kit joins up the points into a stroke.
	/// Leaving the head ends the stroke.
	/// </summary>
	void Paint()
	{
	
		Vector3 screenPos = CCTool.GetUIToScreenPos(m_Icon.transform.position);
		RaycastHit hit = CCCollider.GetColliderHit (m_TargetCollider, screenPos);
        if (hit.collider != null)
        {

			PaintPouch(hit.textureCoord);
		}
        else
        {
            m_MainMakeupKit.PaintEnd();
        }
	}

	void PaintPouch(Vector2 pTargetPos)
	{
		SpaItemData itemData = SpaData.Instance.m_PouchData;

		// Once every position is marked, further hits neither paint nor mark anything.
		bool wasFinished = itemData.IsAllFinished ();
		if (wasFinished) {
			return;
		} else {

      
			m_MainMakeupKit.Paint (pTargetPos);
         


			int count = itemData.m_PosData.Count;
			for (int i = 0; i < count; i++) {
				if (itemData.IsFinished (i) == true)
					continue;



              

				Vector2 markPixelPos = SpaData.Instance.m_PouchData.m_PosData [i];

				// A squared distance under 0.0005 means the brush must come within about 0.022 in
				// texture coordinates. Only the first unmarked position in range is marked per
				// call.
				if (Vector2.SqrMagnitude (markPixelPos - pTargetPos) < 0.0005f) {
					itemData.AddFinished (i);

                    SpaData.CharacterControl.ShowPouchGuide();

					// wasFinished is always false at this point, so this test is true only when
					// the final position was just marked.
					if (!wasFinished && itemData.IsAllFinished ()) {
						m_Finished = true;
  						SpaData.CharacterControl.EraseTextures(SpaCategory.Pouch);
						SpaData.CharacterControl.PlayFaceEffect();
					}
					break;
				}
			}


		}

	}

}
