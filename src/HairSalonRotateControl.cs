/*
 * Rotates the selected role around its vertical axis while the player drags, unless the drag began
 * on the UI collider. SetRotateEnable subscribes or unsubscribes the drag handler, and
 * RemoveListeners drops it on teardown.
 */
using UnityEngine;
using TabTale;
using ZenmeNia;

public class HairSalonRotateControl : GameView
{
    [SerializeField]
    private HairSalonRoleControl m_RoleControl;
    [SerializeField]
    Collider m_UIColldier;
    private bool isUGUITouched = false;

    [Inject]
    public DragGestureSignal dragGestureSignal { get; set; }

    protected override void RemoveListeners()
    {
        base.RemoveListeners();
        dragGestureSignal.RemoveListener(OnPaintDrag);
    }

    public void SetRotateEnable(bool enable)
    {
        if(enable)
        {
            dragGestureSignal.AddListener(OnPaintDrag);
        }
        else
        {
            dragGestureSignal.RemoveListener(OnPaintDrag);
        }
    }

    public bool IsUITouched
    {
        get
        {
            return CCCollider.IsTouchCollider(TallenorMainController.UICamera, m_UIColldier, Input.mousePosition);
        }
    }

    /// <summary>
    /// The UI check happens only at Started and holds for the whole drag. For example, a
    /// DeltaMove.x of 40 turns the role by -20 degrees.
    /// </summary>
    void OnPaintDrag(DragGesture pDragGesture)
    {
        switch (pDragGesture.Phase)
        {
            case ContinuousGesturePhase.Started:
                isUGUITouched = IsUITouched;
                break;
            case ContinuousGesturePhase.Updated:
                if (isUGUITouched) break;
                m_RoleControl.CurRole.role.transform.Rotate(0, -pDragGesture.DeltaMove.x * 0.5f, 0);
                break;
            case ContinuousGesturePhase.Ended:

                isUGUITouched = false;
                break;
        }
    }
}
