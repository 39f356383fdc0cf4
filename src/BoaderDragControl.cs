/*
 * Turns drag events on a UI element into callbacks. The screen point where a drag begins is
 * stored, each drag move passes the event and that start point to OnDragMoveUpdate, and the end of
 * a drag fires OnDrageEndCallBack. Both delegates may be left unset.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using ZenmeNia;
using TabTale;

public class BoaderDragControl :GameView, IBeginDragHandler,IDragHandler,IEndDragHandler
{

    Transform mMainPanel;

    public Action<PointerEventData ,Vector2> OnDragMoveUpdate;
    public Action OnDrageEndCallBack;
    Vector2 startPos;
    protected override void OnRegister()
    {
        mMainPanel = transform.parent;
        base.OnRegister();
    }

    protected virtual void OnCCDragMove(PointerEventData eventData)
    {
        if(OnDragMoveUpdate != null)
            OnDragMoveUpdate(eventData,startPos);
    }


    public virtual void OnBeginDrag(PointerEventData eventData)
    {
        // Every later move reports this start point rather than the previous pointer position;
        // per-step movement is available from eventData.delta.
        startPos = eventData.position;
    }
    public virtual void OnDrag(PointerEventData eventData)
    {
        OnCCDragMove(eventData);
    }
    public virtual void OnEndDrag(PointerEventData eventData)
    {
        if(OnDrageEndCallBack != null)
            OnDrageEndCallBack();
    }
}
