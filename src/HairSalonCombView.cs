/*
 * A comb tool that fills a progress value while the drag point is over a target collider, looping
 * the comb sound only during hits. Starting a drag moves the icon to its drag pose, and ending it
 * restores the normal pose. When progress reaches the maximum, it resets, stops the sound and
 * disables further combing for this instance.
 */
using UnityEngine;
using ZenmeNia;
using Game;

public class HairSalonCombView : HairSalonBaseItem
{
	[SerializeField]
	Collider m_Collider;

	[SerializeField]
	Transform m_IconTrans;

	[SerializeField]
	Transform m_NormalStateTrans;

	[SerializeField]
	Transform m_DragStateTrans;

	Camera UICamera;

	/// <summary>
	/// Progress grows by speed per second of hovering; with speed 1 and maxValue 1 it takes about
	/// one second of hits.
	/// </summary>
	float value;
	int maxValue = 1;
	float speed = 1f;

	bool m_SoundInPlay = false;

	bool isCanDrag = true;

	protected override void Awake ()
	{
		base.Awake ();
		UICamera = GameObject.Find("Camera_UI").GetComponent<Camera>();
	}


	protected override void OnCCDragStart (UnityEngine.EventSystems.PointerEventData eventData)
	{
		base.OnCCDragStart (eventData);

		m_IconTrans.transform.localPosition = m_DragStateTrans.localPosition;
		m_IconTrans.transform.localEulerAngles = m_DragStateTrans.localEulerAngles;
	}


	protected override void OnCCDragMove (UnityEngine.EventSystems.PointerEventData eventData)
	{
		base.OnCCDragMove (eventData);

		if (!isCanDrag)
			return;
        
        bool hit = m_Collider.GetHitEnable(eventData.position, UICamera);

		PlaySound(hit);

		if (hit) {
			CombProgress ();
		}
	}

	protected override void OnCCDragEnd (UnityEngine.EventSystems.PointerEventData eventData)
	{
		base.OnCCDragEnd (eventData);

		m_IconTrans.transform.localPosition = m_NormalStateTrans.localPosition;
		m_IconTrans.transform.localEulerAngles = m_NormalStateTrans.localEulerAngles;
		PlaySound(false);
	}

	void CombProgress() {
		value += speed * Time.deltaTime;
		value = Mathf.Clamp (value, 0, maxValue);
		if (value == maxValue) {
			ShowBugPop ();
		}
	}

	void ShowBugPop() {
		value = 0;
		isCanDrag = false;
		PlaySound (false);
	}

	void PlaySound(bool enable)
	{
		// Acts only on a change, so the looping sound starts once per hit streak instead of every
		// drag frame.
		if (m_SoundInPlay == enable)
			return;
		
		m_SoundInPlay = enable;

		if (enable)
			TallenorAudio.PlayOnTarget(gameObject, TallenorAudioID.Hair_Salon_Comb, true);
		else
			TallenorAudio.StopOnTarget(gameObject);
	}
}
