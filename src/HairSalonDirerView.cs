/*
 * A dryer tool: while dragged, it asks the water control to remove water drops near its trigger
 * point and counts each removal through clearWaterHandler. Once the count reaches the water
 * control's Count, it marks itself finished, ends the drag, enables poses, plays the mirror clip
 * and dispatches the completion and next-step signals for the Direr category. Drag start and end
 * swap the icon for the moving target, start and stop the blow animation, and start the blower
 * sound.
 */
using UnityEngine;
using ZenmeNia;
using Game;
using strange.extensions.mediation.impl;

public class HairSalonDirerView : HairSalonBaseItem
{
    [Inject]
	public HairSalonToNextStepSignal toNextStepSignal{ get; set; }

    [Inject]
    public HairSalonPlayCompletePSSignal completePsSignal { get; set; }

	[SerializeField]
	GameObject m_Icon;

    public RectTransform paoWaterParent;

    public RectTransform moveTarget;

    Camera m_UICamera;
    /// <summary>
    /// Drops removed so far; Clear resets it to zero for another pass.
    /// </summary>
    int hasClearWaterCount;

    [SerializeField]
	Collider m_Collider;

    [SerializeField]
    GameObject m_MoveObj;

    [SerializeField]
    HairsalonWaterControl m_WaterControl;

	public override void Clear ()
	{
		base.Clear ();

		hasClearWaterCount = 0;
	}

    protected override void Awake ()
	{
		base.Awake ();
		dragRoatationZ = 20;
        m_UICamera = GameObject.FindWithTag("UICamera").GetComponent<Camera>();
    }

    void clearWaterHandler()
	{
        // Ignores removal callbacks that arrive after completion, so the signals fire once per
        // pass.
        if (m_Finished)
        {
            return;
        }

        hasClearWaterCount++;

        if (hasClearWaterCount >= m_WaterControl.Count)
        {
            m_Finished = true;
            // Ends the drag with no pointer event, which stops the water shake and the blow
            // animation and swaps the icon back in.
            OnCCDragEnd(null);
            playMirrorAnimation();
        }
    }
	void playMirrorAnimation()
	{
        HairSalonAnimationData animData = m_Role.Animation.SceneAnimData as HairSalonAnimationData;

        animData.SetPoseEnable(true);

        m_Role.Animation.Play(new CCAnimationData("salon_mirror", "player@salon_mirror"));

        completePsSignal.Dispatch(HairsalonCategory.Direr);
        toNextStepSignal.Dispatch(HairsalonCategory.Direr);
	}

    protected override void OnCCDragStart (UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (!enableDrag)
            return;

        base.OnCCDragStart(eventData);

        TallenorAudio.PlayOnTarget(gameObject, TallenorAudioID.Hair_Salon_Blower, true);

        AudioSource audio = moveTarget.GetComponentInChildren<AudioSource>();

        // Stops the sound on the moving target when audio is switched off globally.
        if (null != audio && !TallenorAudio.IsOn)
            audio.Stop();

        m_Icon.gameObject.SetActive(false);
        moveTarget.gameObject.SetActive(true);

        m_RoleControl.PlayBlowAnimation(HailsalonAnimationType.Start);
    }

    protected override void OnCCDragMove(UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnCCDragMove(eventData);

        if (!enableDrag)
            return;

        m_WaterControl.RemoveDropWater(Trigger.position, clearWaterHandler);
	}

    protected override void OnCCDragEnd (UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnCCDragEnd(eventData);

        m_WaterControl.StopWaterShake();

        m_RoleControl.PlayBlowAnimation(HailsalonAnimationType.End);
        moveTarget.gameObject.SetActive(false);
        m_Icon.gameObject.SetActive(true);

        if (m_MoveObj != null)
        {
            m_MoveObj.SetActive(false);
        }
    }

	protected override void OnMoveBackFinish ()
	{
		base.OnMoveBackFinish ();

		transform.localEulerAngles = new Vector3(0, 0, 0);

        TallenorAudio.StopOnTarget(gameObject);
    }

    bool IsOutFrame()
    {
		return m_Collider.GetHitEnable(Input.mousePosition, m_UICamera);
    }

    void MoveTransform(UnityEngine.EventSystems.PointerEventData eventData)
    {
        Ray ray = UnityEngine.Camera.main.ScreenPointToRay(Input.mousePosition);

        // Ray distance at which the mouse ray meets the plane z = -0.23; an origin z of 1 with a
        // direction z of -1 gives 1.23.
        float dest = (-0.23f - ray.origin.z) / ray.direction.z;
        Vector3 pos = ray.GetPoint(dest);
        // Clamps the height to at least 0.15.
        if (pos.y < 0.15f)
        {
            pos.y = 0.15f;
        }

        m_MoveObj.transform.position = pos;

    }

}
