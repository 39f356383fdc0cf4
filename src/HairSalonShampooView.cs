/*
 * A shampoo tool: dragging it tilts it, offsets its move root and loops the role's blow clip,
 * while each move asks the water control to show foam at the trigger with this tool's shampoo id.
 * Each foam report counts toward the water control's Count; reaching it finishes the step, ends
 * the drag and dispatches the Shampoo completion and next-step signals. A drag that ends
 * unfinished turns poses off and switches the role's animation.
 */
using UnityEngine;
using ZenmeNia;
using strange.extensions.mediation.impl;
using System;

public class HairSalonShampooView : HairSalonBaseItem
{
    /// <summary>
    /// Static, so every instance shares the count; Clear resets it along with the water control.
    /// </summary>
    private static int hasShowPaoCount = 0;
   
    [Inject]
    public HairSalonToNextStepSignal toNextStepSignal { get; set; }

    [Inject]
    public HairSalonPlayCompletePSSignal completePsSignal { get; set; }

    [SerializeField]
	HairsalonWaterControl m_WaterControl;

    [SerializeField]
    Transform m_MovePos;

    [SerializeField]
    Transform m_MoveRoot;

	[SerializeField]
	int m_ShampooId = 1;


	public override void Clear ()
	{
		base.Clear ();
        hasShowPaoCount = 0;
		m_Finished = false;
        m_WaterControl.Init();
	}

    void showPaoHandler()
    {
        if (m_Finished)
        {
            return;
        }

        hasShowPaoCount++;

        if (hasShowPaoCount >= m_WaterControl.Count)
        {
			m_Finished = true;
			OnCCDragEnd(null);

            completePsSignal.Dispatch(HairsalonCategory.Shampoo);
            toNextStepSignal.Dispatch(HairsalonCategory.Shampoo);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

	protected override void OnCCDragStart (UnityEngine.EventSystems.PointerEventData eventData)
	{
        if (!enableDrag)
            return;

		base.OnCCDragStart (eventData);

        m_MoveRoot.localPosition = m_MovePos.localPosition;
        // Tilts by dragRoatationZ, or by 30 degrees when that value is zero or negative.
        transform.localEulerAngles = new Vector3(0, 0, dragRoatationZ > 0 ? dragRoatationZ : 30);

        m_Role.Animation.Play(new CCAnimationData("salon_blow", string.Empty, WrapMode.Loop));
    }

    protected override void OnCCDragMove(UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnCCDragMove(eventData);

        m_WaterControl.ShowPao(Trigger.position, m_ShampooId, showPaoHandler);
    }

	protected override void OnCCDragEnd (UnityEngine.EventSystems.PointerEventData eventData)
	{
		base.OnCCDragEnd (eventData);
        m_MoveRoot.localPosition = Vector3.zero;
        transform.localEulerAngles = Vector3.zero;

        if (!m_Finished)
        {
            HairSalonAnimationData animData = m_Role.Animation.SceneAnimData as HairSalonAnimationData;
            animData.SetPoseEnable(false);
            m_Role.Animation.SwitchAnimation();
        }
    }

}
