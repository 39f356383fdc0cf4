/*
 * Turns Unity pointer callbacks on a UI element into signals that other objects can subscribe to,
 * and keeps a click that ends a drag from counting as a tap. The haveDraged flag is set when a
 * drag starts. It is then cleared either by the next click, which is dropped, or by OnEndDrag. All
 * four signals drop their listeners when the view unregisters.
 */
using UnityEngine;
using TabTale;
using UnityEngine.EventSystems;
using strange.extensions.signal.impl;

public class GameAgeGateDragView : GameView, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerClickHandler
{
    public int targetAge;
    /// <summary>
    /// Set by OnBeginDrag so that the click raised on release after a drag is swallowed instead of
    /// dispatched.
    /// </summary>
    private bool haveDraged;
    public bool enableClick = true;

    public Signal<GameObject> onClickSignal = new Signal<GameObject>();
    public Signal<PointerEventData> onBeginDragSignal = new Signal<PointerEventData>();
    public Signal<PointerEventData> onDragSignal = new Signal<PointerEventData>();
    public Signal<PointerEventData> onEndDragSignal = new Signal<PointerEventData>();

    protected override void OnRegister()
    {
        base.OnRegister();
    }

    protected override void OnUnRegister()
    {
        // Dropping the listeners here means handlers added by other objects stop being called once
        // this view is unregistered.
        onClickSignal.RemoveAllListeners();
        onBeginDragSignal.RemoveAllListeners();
        onDragSignal.RemoveAllListeners();
        onEndDragSignal.RemoveAllListeners();

        base.OnUnRegister();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // A click right after a drag only clears the flag and dispatches nothing, even when
        // enableClick is true.
        if (haveDraged)
        {
            haveDraged = false;
            return;
        }

        if (!enableClick)
        {
            return;
        }

        onClickSignal.Dispatch(gameObject);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        haveDraged = true;
        onBeginDragSignal.Dispatch(eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        onDragSignal.Dispatch(eventData);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // The click that ends a drag on the item comes before this; one released off it never
        // comes, so the flag is cleared here too.
        haveDraged = false;
        onEndDragSignal.Dispatch(eventData);
    }
}
