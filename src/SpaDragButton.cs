/*
 * A base class for spa tool buttons: while dragging, the tool icon leaves its slot and follows a
 * marker. On release it returns to the exact local position and rotation captured at Start. Global
 * touch input is switched off for the length of the drag.
 */
using ZenmeNia;
using UnityEngine;
using UnityEngine.EventSystems;

public class SpaDragButton : TallenorUIDragButton
{
    [Inject]
    public SpaNextSignal m_NextSingal { get; set; }

    [SerializeField]
    protected Transform m_Icon;

    [SerializeField]
    protected Transform m_DragRoot;

    [SerializeField]
    protected GameObject m_IconPos;

    protected Transform m_IconParent;

    protected Vector3 m_IconOriginPos;

    protected Vector3 m_IconEulerAngles;

    protected SpaPlantControl m_PlantControl;

    protected override void Start()
    {
        base.Start();
        // These are captured once after base.Start, so they describe the icon's resting pose under
        // its original parent.
        m_IconParent = m_Icon.parent;
        m_IconOriginPos = m_Icon.transform.localPosition;
        m_IconEulerAngles = m_Icon.transform.localEulerAngles;
        m_PlantControl = GetComponentInParent<SpaPlantControl>();
    }

    protected override void OnCCDragStart(PointerEventData eventData)
    {
        base.OnCCDragStart(eventData);
        TallenorMainController.Instance.TouchEnable = false;
        // The icon is reparented under the drag root so that it no longer moves with its original
        // parent during the drag.
        m_Icon.SetParent(m_DragRoot);
    }

    protected override void OnCCDragMove(PointerEventData eventData)
    {
        base.OnCCDragMove(eventData);
        // Both the position and the local angles are copied from the m_IconPos marker on every
        // move.
        m_Icon.transform.position = m_IconPos.transform.position;
        m_Icon.transform.localEulerAngles = m_IconPos.transform.localEulerAngles;
    }

    protected override void OnCCDragEnd(PointerEventData eventData)
    {
        base.OnCCDragEnd(eventData);
        TallenorMainController.Instance.TouchEnable = true;
        // The parent is restored first because localPosition and localEulerAngles are relative to
        // the parent.
        m_Icon.SetParent(m_IconParent);
        m_Icon.transform.localPosition = m_IconOriginPos;
        m_Icon.transform.localEulerAngles = m_IconEulerAngles;
    }
}
