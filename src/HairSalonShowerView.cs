/*
 * A shower tool that removes foam near its trigger while dragged and counts each removal. When the
 * count reaches the water control's Count, it finishes, ends the drag, adds water drops and
 * dispatches the Shower completion and next-step signals. Drag start and end swap the icon for the
 * moving target and loop or stop the shower sound, and a splash particle runs while its position
 * touches the collider.
 */
using UnityEngine;
using ZenmeNia;
using Game;
using strange.extensions.mediation.impl;

public class HairSalonShowerView : HairSalonBaseItem
{
    [Inject]
    public HairSalonToNextStepSignal toNextStepSignal { get; set; }

    [Inject]
    public HairSalonPlayCompletePSSignal completePsSignal { get; set; }

    [SerializeField]
    GameObject m_Icon;

    [SerializeField]
    ParticleSystem m_SplashPar;

    [SerializeField]
    HairsalonWaterControl m_WaterControl;

    [SerializeField]
    Collider m_Collider;

    public RectTransform paoWaterParent;

    public RectTransform moveTarget;

    int hasClearPaoCount;

    /// <summary>
    /// Tracks whether the splash is playing, so Play is called once on entering the collider rather
    /// than every frame.
    /// </summary>
    bool isPlayPar;

    public override void Clear ()
    {
        base.Clear ();

        hasClearPaoCount = 0;
        isPlayPar = false;
    }

    void clearPaoHandler()
    {
        if (m_Finished)
        {
            return;
        }

        hasClearPaoCount++;

        if (hasClearPaoCount >= m_WaterControl.Count)
        {
            m_Finished = true;
            // Ends the drag before adding drops, so the icon, the target and the sound are reset
            // first.
            OnCCDragEnd(null);

            m_WaterControl.AddDropWater();

            completePsSignal.Dispatch(HairsalonCategory.Shower);
            toNextStepSignal.Dispatch(HairsalonCategory.Shower);
        }
    }

    protected override void OnCCDragStart (UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (!enableDrag)
            return;

        base.OnCCDragStart(eventData);

        m_Icon.SetActive(false);
        moveTarget.gameObject.SetActive(true);

        TallenorAudio.PlayOnTarget(gameObject, TallenorAudioID.Hair_Salon_Shower_Head, true);
    }

    protected override void OnCCDragMove(UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnCCDragMove(eventData);
        CheckSplash();
        m_WaterControl.RemovePao(Trigger.position, clearPaoHandler);
    }

    protected override void OnCCDragEnd (UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnCCDragEnd(eventData);

        m_Icon.SetActive(true);
        moveTarget.gameObject.SetActive(false);

        TallenorAudio.StopOnTarget(gameObject);
    }

    protected override void OnMoveBackFinish ()
    {
        base.OnMoveBackFinish ();
    }

    void CheckSplash()
    {
        bool hit = m_Collider.IsTouchUICollider(m_SplashPar.transform.position);
        if (hit)
        {
            if (!isPlayPar)
            {
                m_SplashPar.Play();
                isPlayPar = true;
            }
        }
        else
        {
            // Stop runs on every move outside the collider; only Play is guarded.
            m_SplashPar.Stop();
            isPlayPar = false;
        }
    }

}
