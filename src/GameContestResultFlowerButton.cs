/*
 * Drag button for a flower; Reset puts it back at local (0, 51, 0) with its image shown and the
 * object active.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using ZenmeNia;

public class GameContestResultFlowerButton : TallenorUIDragButton
{
	[SerializeField]
	private Image m_ImageFlower;
	
	/// <summary>
	/// Starts as an empty action, so it can be invoked with no subscriber attached.
	/// </summary>
	public Action onTouch = () => {};
	
	protected override void Start ()
	{
		base.Start ();
	}
	protected override void OnCCDragMove (PointerEventData eventData)
	{
		base.OnCCDragMove (eventData);
	}

	public void Reset()
	{	
		transform.localPosition = new Vector3 (0f,51f,0f);
		m_ImageFlower.enabled = true;
		gameObject.SetActive (true);
	}
}
