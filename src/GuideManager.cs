/*
 * Spotlights tutorial targets. ShowGuide moves a target under the guide panel, fades the mask to
 * half opacity and points a hand at the target, remembering the target's old parent. HideGuide
 * puts every recorded target back under its old parent and clears the mask. While the tutorial is
 * unfinished, it counts screen taps and skips the tutorial on the tenth.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Game;
using ZenmeNia;
using TabTale;


public class GuideManager : GameView
{
    [SerializeField]
    private Image mMask;
    [SerializeField]
    private Transform guidePanel;
    [Inject]
    public DownEventSignal m_DownSingal { get; set; }


    CCGuideManager guideHand;

    /// <summary>
    /// Maps each highlighted target to its parent from before the move, and also blocks showing the
    /// same target twice until HideGuide clears it.
    /// </summary>
    Dictionary<GameObject , Transform> recordGuideTargetParent;

    private int touchtime;

    protected override void Awake()
    {
        base.Awake();
        mMask.gameObject.SetActive( false );
        guidePanel.gameObject.SetActive( false );
        // The mask starts fully transparent, so the tween in ShowGuide fades it from 0 up to 0.5.
        mMask.SetAlpha( 0.0f );
        guideHand = CCGuideManager.Create( transform );
        recordGuideTargetParent = new Dictionary<GameObject , Transform>();
    }

    protected override void AddListeners()
    {
        base.AddListeners();
        m_DownSingal.AddListener( OnFingerDown );
    }

    protected override void RemoveListeners()
    {
        m_DownSingal.RemoveListener( OnFingerDown );
        base.RemoveListeners();
    }

    private void OnFingerDown( FingerDownEvent downEvent )
    {

        if( !GuideData.Instance.GuideOver )
        {
            // The counter is only ever increased, so taps add up across guide steps. Once the skip
            // sets the step past 3, GuideOver stops further counting.
            touchtime++;
            if( touchtime >= 10 )
            {
                SkipGuide();
            }
        }
    }

    public void SetGuideEnable( bool enable )
    {
        mMask.gameObject.SetActive( enable );
        guidePanel.gameObject.SetActive( enable );
    }

    public void ShowGuide( GameObject guideTarget , bool needMirror = false )
    {
        // A target that is already shown returns early, without moving the hand or fading the mask
        // again.
        if( recordGuideTargetParent.ContainsKey( guideTarget ) )
        {
            return;
        }

        guideTarget.SetActive( true );
        Transform tParent = guideTarget.transform.parent;
        recordGuideTargetParent.Add( guideTarget , tParent );

        // SetParent without a second argument keeps the world position, so the target stays on
        // screen where it was, now drawn inside the guide panel.
        guideTarget.transform.SetParent( guidePanel );
        LeanTween.alpha( mMask.rectTransform , 0.5f , 0.3f );

        if( needMirror )
            guideHand.ShowMirrorTouch( guideTarget.transform.position );
        else
            guideHand.ShowTouch( guideTarget.transform.position );
    }

    public void HideGuide()
    {
        guideHand.Hide();
        RecoveGuideTarget();
        mMask.SetAlpha( 0.0f );
    }

    void RecoveGuideTarget()
    {
        foreach( GameObject tGuideTarget in recordGuideTargetParent.Keys )
        {
            tGuideTarget.transform.SetParent( recordGuideTargetParent[tGuideTarget] );

        }
        // Emptying the map lets the same targets be shown again later.
        recordGuideTargetParent.Clear();
    }

    /// <summary>
    /// 跳过新手引导
    /// </summary>
    void SkipGuide()
    {
        HideGuide();
        SetGuideEnable( false );
        // 100 is well above the limit of 3, so GuideOver becomes true and FirstTimeFlowOver is
        // set.
        GuideData.Instance.CurGuide = 100;
    }
}
