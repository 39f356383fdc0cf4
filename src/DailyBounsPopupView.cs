/*
 * Runs the daily bonus popup, where the player opens one gift box per day. Start fills the shared
 * draw tickets and coin copy in DailyBounsData, and InitGiftItems then reads the day counter and
 * availability to choose between the pick state and the come-tomorrow state. A pick stamps the
 * time and advances the day. After that, the player may either reveal the remaining boxes or watch
 * a rewarded ad to pick again. The fields haveSelectGift, AfterSelectGift, canOpenAll and
 * IsRvReady carry this flow between click handlers, the ad-status refresh and the close paths.
 * Each close path plays the shrink tween back to AnchorObj.
 */
using System.Collections;
using System.Collections.Generic;
using TabTale;
using UnityEngine;
using strange.extensions.mediation.impl;

using UnityEngine.UI;
using System;
using ZenmeNia;
using Game;

public class DailyBounsPopupView : TallenorGenericPopupBase
{
    [Inject]
    public GameGlobalData GlobalData
    {
        get;
        set;
    }

    [Inject]
    public UpdateRvStatusSignal refreshRvSignal
    {
        get;
        set;
    }

    [Inject]
    public IRewardedAds rewardedAds
    {
        get;
        set;
    }

    [Inject]
    public RequestRewardedAdsSignal requestRvSignal { get; set; }

    [Inject]
    public RewardedAdResultSignal rewardAdResultSignal { get; set; }

    [Inject]
    public GoldUpdateSignal mGoldUpdateSignal
    {
        get;
        set;
    }

    [Inject]
    public DailyProgressSignal mDailyProgressSignal
    {
        get;
        set;
    }

    [Inject]
    public DailyProgressStateUpdateSignal mDailyProgressStateUpdateSignal
    {
        get;
        set;
    }

    [Inject]
    public ControlRewardItem mControlRewardItem
    {
        get;
        set;
    }


    [Inject]
    public GenerCoinGroundSignal generCoinGroundSignal
    {
        get;
        set;
    }

    /// <summary>
    /// Sent as the key with each ad request; results carrying any other key are ignored.
    /// </summary>
    string m_RVKey = "Open another For Free";
    GameObject mainPanel;
    [SerializeField]
    GameObject mHelpTextPanel;
    [SerializeField]
    Text mHelpText;
    [SerializeField]
    GameObject mShowRvButton;
    [SerializeField]
    GameObject mHaveDoneButton;
    [SerializeField]
    GameObject mOpenAllBoxButton;

    [SerializeField]
    List<DailyRewardItemView> giftItems;
    [SerializeField]
    private Transform CoinMoveTarget;

    [SerializeField]
    GameObject closeBtn;

    [SerializeField]
    private Transform AnchorObj;

    [SerializeField]
    public GameObject guideHandObj;

    /// <summary>
    /// Set on the first pick only, so picks made after an ad do not advance the day or stamp the
    /// time again.
    /// </summary>
    bool haveSelectGift;
    bool IsRvReady;
    /// <summary>
    /// Day number captured before the pick advances it, used in analytics events.
    /// </summary>
    int curDailyBonusProgress;

    /// <summary>
    /// The draw pools are refilled before the gift items are set up for this showing.
    /// </summary>
    protected override void Start()
    {

        InitItemRate();


        base.Start();
        InitGiftItems();

        guideHandObj.SetActive(false);

    }

    /// <summary>
    /// Runs when the pop-in tween ends; ShowPopup passes it as the completion callback.
    /// </summary>
    protected void Onshow()
    {
        ShowGiftAnim();
        ShowGuideClickAnim();
    }

    #region 


    public DailyBounsData gameData
    {
        get
        {
            return DailyBounsData.Instance;
        }
    }

    /// <summary>
    /// Eight tickets, six Gold and two Dress, so the first draw is gold with odds 6/8. The tickets
    /// run out after eight draws. The coin list is copied so that removals stay local to this
    /// showing.
    /// </summary>
    void InitItemRate()
    {
        gameData.dailyRewardRate = null;

        gameData.dailyRewardRate = new List<DailyRewardType>();

        for (int i = 0; i < 6; i++)
        {
            gameData.dailyRewardRate.Add(DailyRewardType.Gold);
        }
        for (int i = 0; i < 2; i++)
        {
            gameData.dailyRewardRate.Add(DailyRewardType.Dress);
        }

        gameData.CoinDatasTemp = null;
        gameData.CoinDatasTemp = new List<DailyRewardItemData>(gameData.AllRewardItemDatas_Coin);
    }

    private void ShowGuideClickAnim()
    {
        guideHandObj.SetActive(false);
    }

    /// <summary>
    /// Waits 3 s, then loops the hand along the boxes. The first box is listed again at the start
    /// and twice at the end as spline end points. The loop lasts 0.4 s per box, so 5 boxes take 2
    /// s.
    /// </summary>
    IEnumerator GuideClickAnim()
    {
        yield return new WaitForSeconds(3);

        guideHandObj.SetActive(true);

        guideHandObj.transform.position = giftItems[0].transform.position;

        List<Vector3> path = new List<Vector3>();

        path.Add(giftItems[0].transform.position);
        foreach (var item in giftItems)
        {
            path.Add(item.transform.position);
        }
        path.Add(giftItems[0].transform.position);
        path.Add(giftItems[0].transform.position);

        LeanTween.moveSpline(guideHandObj, path.ToArray(), giftItems.Count * .4f).setLoopClamp();
    }

    #endregion

    /// <summary>
    /// Caches the BackGround child, which all show and close tweens move, and starts listening for
    /// coin spawns.
    /// </summary>
    protected override void OnRegister()
    {

        base.OnRegister();




        mainPanel = transform.FindChild("BackGround").gameObject;


        generCoinGroundSignal.AddListener(GenerCoinReward);

    }


    /// <summary>
    /// Each ad-status refresh re-runs InitRv while the popup is registered.
    /// </summary>
    protected override void AddListeners()
    {
        base.AddListeners();

        refreshRvSignal.AddListener(InitRv);
    }

    protected override void RemoveListeners()
    {
        base.RemoveListeners();

        refreshRvSignal.RemoveListener(InitRv);
    }


    /// <summary>
    /// Clears the draw tickets so the next opening rebuilds them in Start.
    /// </summary>
    protected override void OnUnRegister()
    {

        mGoldUpdateSignal.Dispatch(0, true);

        // reset data
        gameData.dailyRewardRate = null;

        base.OnUnRegister();

        generCoinGroundSignal.RemoveListener(GenerCoinReward);
    }


    protected override void OnButtonClickWithButtonName(string buttonName)
    {
        switch (buttonName)
        {
            case "OpenAllItem":
                OpenAllItems();
                break;
            case "HaveDone":
                ShowOtherGift();
                break;
            case "MoreAward":
                ShowRV();
                break;
            default:
                base.OnButtonClickWithButtonName(buttonName);
                break;
        }
    }


    /// <summary>
    /// The panel width follows the localized text at 22 units per character, so 20 characters give
    /// 440.
    /// </summary>
    void UpdateHelpText(string content, float length)
    {
        string helpText = GameLocalization.Get(content);

        mHelpText.text = helpText;
        int legth = helpText.Length;

        // caculate size

        mHelpTextPanel.GetComponent<RectTransform>().SetWidth(legth * 22);

    }


    #region open item gift


    void OpenAllItems()
    {

        foreach (DailyRewardItemView item in giftItems)
        {
            item.ButtonEnable = false;
        }

        StartCoroutine(OpenItemAnim());
    }

    /// <summary>
    /// Touch stays off while each box opens in turn, with each wait taken from the duration
    /// OpenAuto returns. The popup closes 1.5 s after the last box.
    /// </summary>
    IEnumerator OpenItemAnim()
    {

        m_MainController.TouchEnable = false;
        foreach (DailyRewardItemView item in giftItems)
        {
            yield return new WaitForSeconds(item.OpenAuto());
        }

        m_MainController.TouchEnable = true;

        yield return new WaitForSeconds(1.5f);

        CloseAnim();
    }
    #endregion

    #region InitData

    /// <summary>
    /// The order matters here. A two-day gap resets the cycle first. Then a counter past 5 with a
    /// gift available wraps to day 1, so after a day-5 pick has made the counter 6, the next day
    /// starts again at 1. Day 5 or later with a gift available enables open-all. Each
    /// DailyGiftAvailable read also renews the level stamp.
    /// </summary>
    void InitGiftItems()
    {
        #region test


        if (gameData.LevelGameOverTwoDays)
        {
            gameData.CurDailyProgress = 1;
            gameData.LastRecordTime = string.Empty;
            gameData.LastLevelGameTime = string.Empty;
        }



        if (gameData.CurDailyProgress > 5 && gameData.DailyGiftAvailable)
        {
            gameData.CurDailyProgress = 1;

        }


        mDailyProgressSignal.Dispatch(gameData.CurDailyProgress, gameData.DailyGiftAvailable);


        if (gameData.CurDailyProgress >= 5 && gameData.DailyGiftAvailable)
        {
            mOpenAllBoxButton.SetActive(true);
            canOpenAll = true;
        }


        #endregion


        // Snapshot taken after the resets, before any pick changes the counter.
        curDailyBonusProgress = gameData.CurDailyProgress;

        if (giftItems == null)
        {
            return;
        }
        foreach (DailyRewardItemView item in giftItems)
        {
            item.OnButtonClick = OnGiftButtonClick;
            item.ButtonEnable = true;
        }

        // With no gift available, the boxes are locked and the popup polls until one unlocks, then
        // runs this setup again.
        if (!gameData.DailyGiftAvailable)
        {


            mControlRewardItem.Dispatch(false);
            UpdateHelpText("txt_dailybonus_cometomorrow", 350f);

            StartCoroutine(waitforUnlock());

            CCFlurry.LogEvent("Daily_Bonus_Unavailable_Impression");
        }
        else
        {


            UpdateHelpText("txt_dailybonus_pickgift", 200f);

            mControlRewardItem.Dispatch(true);

            if (GuideData.Instance.GuideOver)
            {

                Dictionary<string, object> paraDic = new Dictionary<string, object>();
                paraDic.Add("Day", curDailyBonusProgress);

                CCFlurry.LogEvent("Daily_Bonus_Impression", paraDic);

                CCFlurry.LogEvent("Daily_<" + curDailyBonusProgress + ">_Bonus_Impression");

            }
        }

        if (GuideData.Instance.GuideOver == false)
        {
            CCFlurry.LogEvent("FirstTimeFlow_14_DailyBonus_PopUp_Open");
        }


        // The close button stays hidden until the guide is over.
        if (!GuideData.Instance.GuideOver)
        {
            closeBtn.SetActive(false);
        }
    }


    /// <summary>
    /// Polls once per frame; each poll goes through DailyGiftAvailable and so renews the level
    /// stamp.
    /// </summary>
    IEnumerator waitforUnlock()
    {

        while (gameData.DailyGiftAvailable == false)
        {

            yield return new WaitForEndOfFrame();
        }

        InitGiftItems();
    }





    /// <summary>
    /// The first pick stamps the time, reports the day and advances the counter. If the counter is
    /// now below 6, the done button appears, the boxes lock and the idle animation stops. A day-5
    /// pick makes it 6, so that branch is skipped and the popup closes once all boxes count as
    /// open. During the guide it always closes.
    /// </summary>
    void OnGiftButtonClick()
    {
        if (!haveSelectGift)
        {
            haveSelectGift = true;


            gameData.RecordTime();


            mDailyProgressStateUpdateSignal.Dispatch(gameData.CurDailyProgress);


            if (!GuideData.Instance.GuideOver)
            {
                GuideData.Instance.CurGuide = 3;
            }


            CCFlurry.LogEvent("Day_<" + curDailyBonusProgress + ">_Bonus_Collected");

            gameData.CurDailyProgress++;
        }

        if (gameData.CurDailyProgress < 6)
        {
            UpdateButton();

            mControlRewardItem.Dispatch(false);

            if (GiftAnimCoroutine != null)
            {

                StopCoroutine(GiftAnimCoroutine);
                GiftAnimCoroutine = null;
            }

            AfterSelectGift = true;
        }
        else if (AllBoxIsOpen())
        {
            StartCoroutine(OnFirshSlectItem());
        }


        if (!GuideData.Instance.GuideOver)
        {
            StartCoroutine(OnFirshSlectItem());
            CCFlurry.LogEvent("FirstTimeFlow_15_DailyBonus_Collected");
        }

        if (GuideAnimCoroutine != null)
        {

            StopCoroutine(GuideAnimCoroutine);
            LeanTween.cancel(guideHandObj);
            guideHandObj.SetActive(false);
            GuideAnimCoroutine = null;
        }

    }
    /// <summary>
    /// Blocks touch for 2.5 s so the opened reward can be seen, then closes.
    /// </summary>
    IEnumerator OnFirshSlectItem()
    {
        m_MainController.TouchEnable = false;
        yield return new WaitForSeconds(2.5f);

        m_MainController.TouchEnable = true;

        CloseAnim();
    }


    void ShowGiftAnim()
    {
        GiftAnimCoroutine = StartCoroutine(GiftAnim());
    }
    /// <summary>
    /// Kept so a pick can stop the idle box animation.
    /// </summary>
    Coroutine GiftAnimCoroutine;

    Coroutine GuideAnimCoroutine;


    /// <summary>
    /// Loops until it is stopped: it plays each box's animation for its returned duration, then
    /// pauses 3 s.
    /// </summary>
    IEnumerator GiftAnim()
    {
        while (true)
        {
            foreach (DailyRewardItemView item in giftItems)
            {
                yield return new WaitForSeconds(item.ShowGiftAnim());
            }

            yield return new WaitForSeconds(3f);
        }

    }

    /// <summary>
    /// Pops the done button in with an elastic 0.7 s scale, then pulses it between 1.0 and 1.1. It
    /// also samples ad readiness for the help text that follows.
    /// </summary>
    void UpdateButton()
    {


        mHaveDoneButton.transform.localScale = Vector3.zero;

        mHaveDoneButton.SetActive(true);

        LeanTween.scale(mHaveDoneButton, Vector3.one, .7f).
            setEase(LeanTweenType.easeOutElastic).
            onComplete = () =>
            {
                LeanTween.scale(mHaveDoneButton, Vector3.one * 1.1f, 1.5f).setLoopPingPong();
            };


        IsRvReady = rewardedAds.IsAdReady();


        UpdateHelpText();
    }


    /// <summary>
    /// Purchases, all boxes counting as open, or an unfinished guide all give the come-tomorrow
    /// text and no ad offer. Otherwise a ready ad shows the pick-another text and the ad button
    /// with the same pop-in and pulse.
    /// </summary>
    void UpdateHelpText()
    {
        if (GlobalData.IsPurchased(TallenorStoreID.AllItems) || GlobalData.IsPurchased(TallenorStoreID.NoAds) || AllBoxIsOpen() || !GuideData.Instance.GuideOver)
        {
            UpdateHelpText("txt_dailybonus_cometomorrow", 350f);
            return;
        }



        

        if (IsRvReady)
        {
            UpdateHelpText("txt_dailybonus_pickanothergift", 310f);


            mShowRvButton.transform.localScale = Vector3.zero;

            mShowRvButton.SetActive(true);


            Dictionary<string, object> paraDic = new Dictionary<string, object>();
            paraDic.Add("Day", curDailyBonusProgress);
            CCFlurry.LogEvent("Open_Another_For_Free_Impression", paraDic);

            LeanTween.scale(mShowRvButton, Vector3.one, .7f).
                setEase(LeanTweenType.easeOutElastic).
                onComplete = () =>
                {
                    LeanTween.scale(mShowRvButton, Vector3.one * 1.1f, 1.5f).setLoopPingPong();
                };
        }
        else
        {
            UpdateHelpText("txt_dailybonus_cometomorrow", 350f);
            mShowRvButton.SetActive(false);
        }
    }


    /// <summary>
    /// Coin objects spawned for rewards, tracked so that RewardFly can destroy them.
    /// </summary>
    List<GameObject> recordCoin;

    /// <summary>
    /// The coin is created under the popup, then moved to the box's transform at its origin, and
    /// told where to fly and how many coins to show.
    /// </summary>
    void GenerCoinReward(Transform parent, int num)
    {
        if (recordCoin == null)
            recordCoin = new List<GameObject>();


        DailyRewardCoinView coin = TallenorLoad.InstantiateOrCreateInChildren<DailyRewardCoinView>("CoinGround", transform);

        coin.transform.SetParent(parent);
        coin.transform.localPosition = Vector3.zero;


        coin.InitUi(CoinMoveTarget, num);

        recordCoin.Add(coin.gameObject);
    }

    /// <summary>
    /// Destroys the tracked coins and moves each opened dress effect under the popup, so it no
    /// longer follows its box.
    /// </summary>
    void RewardFly()
    {

        if (recordCoin != null)
        {
            for (int i = 0; i < recordCoin.Count; i++)
            {
                Destroy(recordCoin[i]);
            }
            recordCoin = null;
        }
        foreach (DailyRewardItemView item in giftItems)
        {

            if (item.HaveOpenGift && item.awardItemIcon != null && item.mItemData.type == DailyRewardType.Dress)
            {
                item.AwardEffect.transform.SetParent(this.transform);

            }
        }
    }

    #endregion


    #region rvh

    /// <summary>
    /// Runs on every ad-status refresh. The button appears only after a pick, while a closed box is
    /// left, and only while it is hidden, so a refresh does not restart its pop-in.
    /// </summary>
    void InitRv()
    {

        if (!GuideData.Instance.GuideOver)
        {
            return;
        }



        if (GlobalData.IsPurchased(TallenorStoreID.AllItems) || GlobalData.IsPurchased(TallenorStoreID.NoAds))
        {
            return;
        }

        IsRvReady = rewardedAds.IsAdReady();

        // An ad that stops being ready hides the button; after a pick, the help text is refreshed
        // to match.
        if (!IsRvReady)
        {
            LeanTween.cancel(mShowRvButton);
            mShowRvButton.SetActive(false);

            if (AfterSelectGift)
            {
                UpdateHelpText();
            }

        }
        else if (AfterSelectGift && !mShowRvButton.activeSelf && !AllBoxIsOpen())
        {

            UpdateHelpText();


            mShowRvButton.transform.localScale = Vector3.zero;

            mShowRvButton.SetActive(true);



            LeanTween.scale(mShowRvButton, Vector3.one, .7f).
                setEase(LeanTweenType.easeOutElastic).
                onComplete = () =>
                {
                    LeanTween.scale(mShowRvButton, Vector3.one * 1.1f, 1.5f).setLoopPingPong();
                };
        }

    }

    #endregion

    protected override bool OnBackButtonPress()
    {


        return base.OnBackButtonPress();
    }

    #region popax


    protected override void Init()
    {
        base.Init();

        mShowRvButton.SetActive(false);
        mHaveDoneButton.SetActive(false);
        mOpenAllBoxButton.SetActive(false);
    }

    /// <summary>
    /// The panel starts at the anchor with zero scale, then moves to its local origin and grows to
    /// full size over 0.4 s.
    /// </summary>
    protected override void ShowPopup()
    {
        ZenmeNia.TallenorAudio.PlaySound(Game.TallenorAudioID.Box_Open);

        transform.localScale = Vector3.one;

        mainPanel.transform.position = AnchorObj.position;

        mainPanel.transform.localScale = Vector3.zero;
        mainPanel.SetActive(true);

        LeanTween.moveLocal(mainPanel, Vector3.zero, .4f).
                setEase(LeanTweenType.easeInQuad);
        LeanTween.scale(mainPanel, Vector3.one, .4f).
                setEase(LeanTweenType.easeInQuad).
                setOnComplete(Onshow);
    }

    /// <summary>
    /// Before a pick, closing just closes. After a pick on an open-all day, the remaining boxes
    /// open automatically first. Otherwise the unopened boxes are revealed first.
    /// </summary>
    protected override void CloseBtnClick()
    {
        if (!haveSelectGift)
        {
            CloseAnim();
        }
        else if (canOpenAll)
        {
            StartCoroutine(AutoOpenallItemAndclose());
        }
        else
        {
            ShowOtherGift();
        }
    }



    /// <summary>
    /// Reverses the pop-in over 0.4 s, then runs OnDelayClose and closes the popup.
    /// </summary>
    void CloseAnim()
    {
        transform.localScale = Vector3.one;

        LeanTween.move(mainPanel, AnchorObj.position, .4f).
               setEase(LeanTweenType.easeOutQuad);

        LeanTween.scale(mainPanel, Vector3.zero, .4f).
            setEase(LeanTweenType.easeOutQuad).
            setOnComplete(() =>
            {
                OnDelayClose();

                ClosePopup();
            });

    }


    /// <summary>
    /// Touch is turned back on in case a coroutine left it off.
    /// </summary>
    protected override void ClosePopup()
    {
        base.ClosePopup();
        m_MainController.TouchEnable = true;
    }

    public void OnDelayClose()
    {
        Vector3 targetScreenPos;

        Camera gameCamera = transform.parent.GetComponent<Canvas>().worldCamera;

        foreach (DailyRewardItemView item in giftItems)
        {
            // drss
            if (item.HaveOpenGift && item.awardItemIcon != null
                && item.mItemData.type == DailyRewardType.Dress && gameCamera != null)
            {
                targetScreenPos = gameCamera.WorldToScreenPoint(item.AwardEffect.transform.position);
            }

        }
    }


    #endregion



    #region Rv

    /// <summary>
    /// Works only while an ad is ready. The listener is added before the request is sent, so the
    /// result is caught. ClickRvCount counts requests made during this showing.
    /// </summary>
    public void ShowRV()
    {

        if (IsRvReady)
        {
            ClickRvCount++;


            rewardAdResultSignal.AddListener(RewardResultEvent);

            GameElementData game_data = new GameElementData(GameElementType.State, m_RVKey, 0);

            requestRvSignal.Dispatch(game_data);

            Dictionary<string, object> paraDic = new Dictionary<string, object>();

            paraDic.Add("Day", curDailyBonusProgress);
            paraDic.Add("Count_Gift", ClickRvCount);


            CCFlurry.LogEvent("Open_Another_For_Free_Clicked", paraDic);
        }
    }

    /// <summary>
    /// One-shot handler that unsubscribes first. A failed ad or another key changes nothing. A
    /// success hides both buttons, unlocks the boxes and restarts their animation. It also clears
    /// AfterSelectGift, so InitRv shows no ad button until the next pick. haveSelectGift stays set,
    /// so that pick does not advance the day.
    /// </summary>
    protected virtual void RewardResultEvent(bool pResult, GameElementData pData)
    {
        rewardAdResultSignal.RemoveListener(RewardResultEvent);

        if (pData.key != m_RVKey)
            return;

        if (!pResult)
        {
            return;
        }

        refreshRvSignal.Dispatch();

        LeanTween.cancel(mShowRvButton);

        mShowRvButton.SetActive(false);


        LeanTween.cancel(mHaveDoneButton);

        mHaveDoneButton.SetActive(false);

        AfterSelectGift = false;

        mControlRewardItem.Dispatch(true);
        ShowGiftAnim();
        UpdateHelpText("txt_dialybonus_chooseanothergift", 310f);
    }
    /// <summary>
    /// Set only when the popup opens on day 5 or later with a gift available.
    /// </summary>
    bool canOpenAll;
    /// <summary>
    /// True between a pick and the next ad reward or reveal; InitRv offers the ad button only while
    /// it is set.
    /// </summary>
    bool AfterSelectGift;

    /// <summary>
    /// A box counts as done when opened or marked to open automatically; an empty list gives true.
    /// </summary>
    bool AllBoxIsOpen()
    {
        for (int i = 0; i < giftItems.Count; i++)
        {

            if (!giftItems[i].HaveOpenGift && !giftItems[i].AutoOpenOnFinish)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Ends the session: clears the ad offer, locks every box and reveals the rest before closing.
    /// </summary>
    void ShowOtherGift()
    {
        AfterSelectGift = false;

        mShowRvButton.SetActive(false);

        UpdateHelpText("txt_dailybonus_cometomorrow", 350f);

        foreach (var item in giftItems)
        {
            item.ButtonEnable = false;
        }

        StartCoroutine(ShowGift());

    }

    /// <summary>
    /// Reveals unopened boxes 0.2 s apart with touch off, then closes 1.5 s later.
    /// </summary>
    IEnumerator ShowGift()
    {
        m_MainController.TouchEnable = false;
        foreach (DailyRewardItemView item in giftItems)
        {
            if (item.HaveOpenGift || item.AutoOpenOnFinish)
            {

            }
            else
            {
                item.ShowGift();

                yield return new WaitForSeconds(.2f);
            }
        }
        yield return new WaitForSeconds(1.5f);

        m_MainController.TouchEnable = true;

        CloseAnim();
    }

    /// <summary>
    /// Locks the boxes, then waits for the full open-and-close sequence.
    /// </summary>
    IEnumerator AutoOpenallItemAndclose()
    {
        foreach (DailyRewardItemView item in giftItems)
        {
            item.ButtonEnable = false;

        }

        yield return StartCoroutine(OpenItemAnim());
    }

    #endregion


    int ClickRvCount;

    /// <summary>
    /// Unloads assets no longer referenced and forces a garbage collection after the popup is
    /// cleaned up.
    /// </summary>
    protected override void Clean()
    {
        base.Clean();
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }
}
