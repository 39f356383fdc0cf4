/*
 * Polish or sticker button that paints like a brush. A purchased drag hides the icon, shows the
 * tool at m_DragPos and registers this item as the paint pattern, then each move paints at the
 * screen point of m_PaintTrans. The paint callback marks the item used and hides the category
 * guide once per drag. After the move-back, the icon and tool return to their idle state.
 */
using UnityEngine;
using UnityEngine.UI;

using ZenmeNia;

/// <summary>
/// 指甲油或者贴纸
/// </summary>
public class NailPolishButton : NailItemButton
{
    [SerializeField]
    private Image m_Icon;

    [SerializeField]
    private Image m_Tool;
    
    /// <summary>
    /// Pai 的位置和大小
    /// </summary>
    [SerializeField]
    private Transform m_PaintTrans;

    [SerializeField]
    private Transform m_DragPos;

    [SerializeField]
    private Transform m_DefaultPos;

    private TallenorMakeupPattern m_Parttern;

    private bool m_IsGuided;
    
    protected override void Init()
    {
        base.Init();

        TallenorSprite.SetSprite(m_Icon, m_Data.GetIconPath());

        TallenorSprite.SetSprite(m_Tool, m_Data.GetToolPath());
    }

    protected override void OnItemDragStart()
    {
        base.OnItemDragStart();

        if (!m_ButtonState.IsPurchased)
        {
            m_ButtonState.Work();

            OnCCDragEnd(null);

            return;
        }

        m_Icon.gameObject.SetActive(false);

        m_Tool.transform.parent.gameObject.SetActive(true);

        m_Tool.transform.parent.localPosition = m_DragPos.localPosition;

        // Registered at drag start, ahead of the Paint calls made on each move; m_IsGuided resets
        // so the guide can be hidden again in this drag.
        m_NailControl.SetPaintPattern(m_Data.category, m_Data.texture_index);
        m_IsGuided = false;
    }

    protected override void OnItemDragMove()
    {
        base.OnItemDragMove();

        Vector3 position = m_PaintTrans.position.GetUIToScreenPos();

        m_NailControl.Paint(position, () =>
        {
            m_IsUsed = true;

            // This guard makes HideGuide run at most once per drag, however often the callback
            // fires.
            if (!m_IsGuided)
            {
                m_IsGuided = true;
                m_GuideContorl.HideGuide(m_Data.category);
            }
        });
    }

    protected override void OnMoveBackFinish()
    {
        base.OnMoveBackFinish();
        
        m_Icon.gameObject.SetActive(true);

        m_Tool.transform.parent.gameObject.SetActive(false);

        m_Tool.transform.parent.localPosition = m_DefaultPos.localPosition;
    }
}
