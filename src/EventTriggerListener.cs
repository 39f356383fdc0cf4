/*
 * Exposes the EventSystem's pointer, selection and drag callbacks as assignable delegate fields on
 * one component. Get reuses an existing listener or adds one, so code that assigns with = replaces
 * any handler set earlier. Pointer and selection delegates receive the listener's own GameObject,
 * while drag delegates receive the raw PointerEventData. A null field means the event is ignored.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class EventTriggerListener : EventTrigger
{
    public delegate void VoidDelegate(GameObject go);
    public VoidDelegate onClick;
    public VoidDelegate onDown;
    public VoidDelegate onEnter;
    public VoidDelegate onExit;
    public VoidDelegate onUp;
    public VoidDelegate onSelect;
    public VoidDelegate onUpdateSelect;

	/// <summary>
	/// Drag callbacks keep the event data so handlers can read pointer position and delta.
	/// </summary>
	public delegate void EventDelegate(PointerEventData eventData);
	public EventDelegate onDragStart;
	public EventDelegate onDrag;
	public EventDelegate onDragEnd;
	public EventDelegate onDragDrop;

    /// <summary>
    /// Returns the existing listener on go when there is one, so repeated calls share one instance.
    /// </summary>
    public static EventTriggerListener Get(GameObject go)
    {
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        if (listener == null) listener = go.AddComponent<EventTriggerListener>();
        return listener;
    }

    /// <summary>
    /// These overrides do not call base, so entries configured on the EventTrigger for these events
    /// are not run; the drag overrides below do call base first.
    /// </summary>
    public override void OnPointerClick(PointerEventData eventData)
    {
        if (onClick != null) onClick(gameObject);
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        if (onDown != null) onDown(gameObject);
    }

    public override void OnPointerEnter(PointerEventData eventData)
    {
        if (onEnter != null) onEnter(gameObject);
    }

    public override void OnPointerExit(PointerEventData eventData)
    {
        if (onExit != null) onExit(gameObject);
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        if (onUp != null) onUp(gameObject);
    }

    public override void OnSelect(BaseEventData eventData)
    {
        if (onSelect != null) onSelect(gameObject);
    }

    public override void OnUpdateSelected(BaseEventData eventData)
    {
        if (onUpdateSelect != null) onUpdateSelect(gameObject);
    }
	public override void OnBeginDrag (PointerEventData eventData)
	{
		base.OnBeginDrag (eventData);
		if (onDragStart != null) onDragStart(eventData);
	}
	public override void OnDrag (PointerEventData eventData)
	{
		base.OnDrag (eventData);
		if (onDrag != null) onDrag(eventData);
	}
	public override void OnEndDrag (PointerEventData eventData)
	{
		base.OnEndDrag (eventData);
		if (onDragEnd != null) onDragEnd(eventData);
	}
	public override void OnDrop (PointerEventData eventData)
	{
		base.OnDrop (eventData);
		if (onDragDrop != null) onDragDrop(eventData);
	}
}
