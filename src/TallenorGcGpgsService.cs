/*
 * Puts sign-in to the injected social service behind an age gate and passes leaderboard and
 * achievement calls through to that service. ShowAgeGatePopup opens a modal popup when no age is
 * stored yet. Closing the popup tries authentication, and SetAgeGateAge stores the chosen age in
 * recordStateModel. IsGcGpgsAllowed reads the stored age back, so authentication proceeds only for
 * ages above 12. Name-based score and progress calls resolve ids through the config models first.
 * Instance builds a GameObject that persists across scene loads when none exists, and OnDestroy
 * resets it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Game;
using ZenmeNia;
using TabTale;

/// <summary>
/// Handles all the GC/GPGS service
/// </summary>
public class TallenorGcGpgsService : GameView {

    #region ageGatePopup
    private const string ageGatePopupPath = "GameAgeGatePopup";
    private const string ageGateAgeKey = "GameAgeGateAgeKey";

    /// <summary>
    /// Stops a second popup from opening while one is already showing; it is cleared when the popup
    /// finishes closing.
    /// </summary>
    private bool processingAgeGate = false;
    private IModalHandle ageGateModalHandle;
    #endregion

    [Inject]
    public GameRecordStateModel recordStateModel { get; set; }

    [Inject]
    public IModalityManager modalityManager { get; set; }

    [Inject]
    public ISocialService socialService { get; set; }

    [Inject]
    public NetworkCheck networkCheck { get; set; }

    [Inject]
    public LeaderboardConfigModel leaderboardConfigModel { get; set; }

    [Inject]
    public RequestShowLeaderboardSignal showLeaderboardSignal { get; set; }

    [Inject]
    public AchievementsConfigModel achieveConfigModel { get; set; }

    [Inject]
    public RequestShowAchievementsSignal showAchievementsSignal { get; set; }

    private static TallenorGcGpgsService instance = null;
    public static TallenorGcGpgsService Instance {
        get {
            if (instance == null)
            {
                GameObject obj = new GameObject("TallenorGcGpgsService");
                instance = obj.AddComponent<TallenorGcGpgsService>();
                DontDestroyOnLoad(obj);
            }
            return instance;
        }
    }

    protected override void OnRegister()
    {
        base.OnRegister();
    }

    protected override void OnUnRegister()
    {
        base.OnUnRegister();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        instance = null;
    }

    public void ShowAgeGatePopup()
    {
        // When an age is already stored, the popup is skipped and authentication is attempted
        // directly, where the age check still applies.
        if (AgeGateAgeSelected)
        {
            AuthenticateGcGpgs();
            return;
        }

        if (processingAgeGate)
        {
            return;
        }

        CCFlurry.LogEvent("Age_Gate_Impression");
        if (!TallenorRoot.GetInstance<TallenorGlobalRecordModel>().FirstTimeFlowOver)
        {
            CCFlurry.LogEvent("FirstTimeFlow_1_Age_Gate_Impression");
        }
        processingAgeGate = true;
        // The handle is kept so that OnAgeGatePopupClose can unsubscribe from this same handle.
        ageGateModalHandle = modalityManager.Add(new AppModalHandle(ageGatePopupPath, IModalMaskType.NonMasked), true, false);
        ageGateModalHandle.CloseCompleteEvent += OnAgeGatePopupClose;
    }

    void OnAgeGatePopupClose(IModalHandle pHandle)
    {
        // This runs even if the popup closed without an age being chosen; in that case
        // IsGcGpgsAllowed is false and nothing happens.
        AuthenticateGcGpgs();

        processingAgeGate = false;
        ageGateModalHandle.CloseCompleteEvent -= OnAgeGatePopupClose;
    }

    public void SetAgeGateAge(int pAge)
    {
        Dictionary<string, object> age = new Dictionary<string, object>();
        age.Add("Age", pAge);
        CCFlurry.LogEvent("Age", age);
        // The analytics split is at 13: age 13 logs "less than or equal", while 14 logs "more".
        // IsGcGpgsAllowed still allows 13 because it tests above 12.
        if (pAge > 13)
        {
            CCFlurry.LogEvent("Age_more_than_13");
        }
        else
        {
            CCFlurry.LogEvent("Age_less_than_or_equal_13");
        }

        if (!TallenorRoot.GetInstance<TallenorGlobalRecordModel>().FirstTimeFlowOver)
        {
            CCFlurry.LogEvent("FirstTimeFlow_2_Age_Selected");
        }
        // Once the key exists, AgeGateAgeSelected is true, so later ShowAgeGatePopup calls skip
        // the popup.
        recordStateModel.SetData(ageGateAgeKey, pAge);
    }

    public bool AgeGateAgeSelected
    {
        get
        {
            return recordStateModel.HasKey(ageGateAgeKey);
        }
    }

    public bool IsGcGpgsAllowed
    {
        get
        {
            // A missing key maps to -1, so no stored age means not allowed. For example, 12 gives
            // false and 13 gives true.
            int age = (recordStateModel.HasKey(ageGateAgeKey)) ? recordStateModel.GetInt(ageGateAgeKey) : -1;
            return (age > 12);
        }
    }

    public void AuthenticateGcGpgs()
    {
        if (!IsGcGpgsAllowed)
        {
            return;
        }

        Debug.LogError("Initialize social service");
        // Removed first, so repeated calls keep one handler.
        socialService.onAuthenticateEvent -= onAuthenticateEvent;
        socialService.onAuthenticateEvent += onAuthenticateEvent;
        Debug.LogError("SocialService.Init");
        socialService.Init ();
    }

    void onAuthenticateEvent(bool success)
    {
        Debug.LogError("onAuthenticateEvent " + success);
        if (success) {
        }
    }

    public bool IsGcGpgsReady
    {
        get {
            // This reflects only the service's authentication state, not the age check.
            return socialService.IsAuthenticated;
        }
    }
        
    public void ShowLeaderboard()
    {
        Debug.LogError("LeaderBoardButton.IsAuthenticated");
        CCFlurry.LogEvent("Game_Center");
        socialService.ShowLeaderboard();
    }

    public void ShowAchievements()
    {
        Debug.LogError("AchievementButton.IsAuthenticated");
        CCFlurry.LogEvent("Game_Center");
        socialService.ShowAchievements();
    }

    public void SetLeaderboardScoreByName(string pLeaderboardName, int pScore)
    {
        // The looked-up id is passed on unchanged, whatever GetLeaderboardId returns.
        string leaderboardId = leaderboardConfigModel.GetLeaderboardId(pLeaderboardName);
        SetLeaderboardScoreById(leaderboardId, pScore);
    }

    public void SetLeaderboardScoreById(string pLeaderboardId, int pScore)
    {
        socialService.SetPlayerScore(pLeaderboardId, pScore);
    }

    /// <summary>
    /// Progress defaults to 100 when the caller gives none.
    /// </summary>
    public void SetAchievementProgressByName(string pAchievemenName, int pProgress = 100)
    {
        string achievemenId = achieveConfigModel.GetAchievementId(pAchievemenName);
        SetAchievementProgressById(achievemenId, pProgress);
    }

    public void SetAchievementProgressById(string pAchievemenId, int pProgress)
    {
        socialService.ReportProgress(pAchievemenId, pProgress);
    }
}
