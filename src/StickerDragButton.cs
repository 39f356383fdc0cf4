/*
 * Makes a sticker placed on the editor. While dragged it follows the pointer in world space
 * through the canvas camera. Whenever the pointer leaves the collider named stickerLayer,
 * OnDestorySticker fires. Presses and clicks report the sticker through OnselectSticker.
 * SetMainImage records the sprite's native size as ImageSize for placement.
 */
using UnityEngine;
using UnityEngine.UI;
using ZenmeNia;
using UnityEngine.EventSystems;
using System;
using TabTale;

public class StickerDragButton : TallenorUIDragButton
{
    Camera renderCamera;


    Image mainImage;

    public Action OnDestorySticker;

    public Action<GameObject> OnselectSticker;


    Vector2 m_ImageSize;

    public Vector2 ImageSize{
        get {
            return m_ImageSize;
        }
    }

    protected override void Start()
    {
        base.Start();
        Canvas canvas = GetComponentInParent<Canvas>();

        if (null != canvas)
        {
            renderCamera = canvas.worldCamera;
        }


    }


    /// <summary>
    /// Casts up to 100 units from the camera through the screen point and is true only if the hit
    /// collider is named stickerLayer. It relies on renderCamera having been set in Start.
    /// </summary>
    protected bool colliderwithFreeDragRange(Vector3 pos)
    {


        Ray ray = renderCamera.ScreenPointToRay(pos);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 100) && hit.collider.name.Equals("stickerLayer"))
        {
            return true;
        }
        return false;
    }


    protected override void OnCCDragMove(PointerEventData eventData)
    {

        if (!m_InDrag)
            return;
        // Moves the drag target straight to the pointer's world position on each move.
        m_DragTrans.position = renderCamera.ScreenToWorldPoint(eventData.position);

        // Each move outside the sticker area fires the callback, which the popup uses to destroy
        // the selected sticker.
        if (!colliderwithFreeDragRange(eventData.position))
        {
            if (OnDestorySticker != null)
                OnDestorySticker();
        }
    }

    /// <summary>
    /// Ends the drag by clearing m_InDrag and reporting a release, instead of calling the base
    /// StopDrag.
    /// </summary>
    protected override void StopDrag(PointerEventData eventData)
    {
        m_InDrag = false;
        OnButtonPress(false);

    }

    public void SetMainImage(Sprite sprite)
    {
        if (mainImage == null) {
            mainImage = GetComponent<Image>();
        }
        mainImage.sprite = sprite;
        // The native size makes ImageSize match the sprite's size for the popup's cascade layout.
        mainImage.SetNativeSize();
        m_ImageSize = mainImage.GetComponent<RectTransform>().GetSize();
    }

    protected override void OnClick()
    {
        base.OnClick();
        if (OnselectSticker != null)
        {
            OnselectSticker(gameObject);
        }

    }

    protected override void OnButtonPress(bool press)
    {
        base.OnButtonPress(press);
        // Selecting on press highlights a sticker as soon as it is touched, before any drag or
        // click completes.
        if (press)
        {
            if (OnselectSticker != null)
            {
                OnselectSticker(gameObject);
            }
        }
    }

}
