/*
 * Makes a sticker variant of the grid item. Its icon is shrunk to 40 percent, and a click that
 * passes the lock check instantiates a "sticker" StickerDragButton with the icon's sprite. That
 * new sticker is handed to OnSelectSticker, which the popup uses to place it.
 */
using UnityEngine;
using UnityEngine.UI;
using ZenmeNia;
using System;
using TabTale;
using UnityEngine.EventSystems;



public class PhotoStickerItemButton : PhotoItemButton
{



    public Action<StickerDragButton> OnSelectSticker;

    private mDragType dragType;

    Transform mRecordParent;
    public Transform mDragPanel;


    Camera renderCamera;

    /// <summary>
    /// Example: a 200x100 icon is resized to 80x40 after InitInfo.
    /// </summary>
    float stickerRatio = 0.4f;
    protected override void Start()
    {

        base.Start();
        Canvas canvas = GetComponentInParent<Canvas>();

        if (null != canvas)
        {
            renderCamera = canvas.worldCamera;
        }

        // Records the parent the item sits under at Start.
        mRecordParent = transform.parent;


    }

    protected override void InitInfo(CoverEditCategory mcategory, int index, bool needNativeSize = true)
    {
        base.InitInfo(mcategory, index, needNativeSize);
        RectTransform trans = m_Icon.GetComponent<RectTransform>();
        trans.SetSize(trans.GetSize() * stickerRatio);
    }


    protected override void OnCCDragStart(PointerEventData eventData)
    {
        base.OnCCDragStart(eventData);

    }

    protected override void OnClick()
    {   
        if (m_StateControl != null && !m_StateControl.IsPurchased)
        {
            m_StateControl.Work();
            return;
        }

        // Still invoked; the popup leaves it as the default no-op for sticker items.
        onItemClick(this);
        // Created with no parent; the OnSelectSticker handler reparents and positions it.
        StickerDragButton target = TallenorLoad.InstantiateOrCreate<StickerDragButton>("sticker", null, TallenorLoad.TransStayOption.Non);
        target.SetMainImage(m_Icon.sprite);
        if (OnSelectSticker != null)
        {
            OnSelectSticker(target);
        }



    }

    private enum mDragType
    {
        DragFromStart,
        DragFree

    }
}
