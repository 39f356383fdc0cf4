/*
 * Turns gameplay progress into platform achievements, fan rewards and a leaderboard score. A
 * lazily created singleton caches the shared GameCenterRecordModel and CharacterProfileData on
 * first access. Each Set...Achievements method records a distinct item id in a model list, while
 * the Add... methods bump a model counter. When the list size or counter equals one of three
 * thresholds, the matching achievement goes to TallenorGcGpgsService and FunsNum gains a reward.
 * SendLeaderBoard forwards a score to the single leaderboard.
 */
using System;
using System.Linq;
using ZenmeNia;

public class GameCenterData
{
     /// <summary>
     /// Achievement and leaderboard names, passed by name to TallenorGcGpgsService.
     /// </summary>
     public const string ACHIEVEMENT_NAIL_FREAK_I = "achievement_nail_freak_i";
     public const string ACHIEVEMENT_NAIL_FREAK_II = "achievement_nail_freak_ii";
     public const string ACHIEVEMENT_NAIL_FREAK_III = "achievement_nail_freak_iii";

    public const string ACHIEVEMENT_HAIR_MASTER_I = "achievement_hair_master_i";
    public const string ACHIEVEMENT_HAIR_MASTER_II = "achievement_hair_master_ii";
    public const string ACHIEVEMENT_HAIR_MASTER_III = "achievement_hair_master_iii";

    public const string ACHIEVEMENT_SHOPAHOLIC_I = "achievement_shopaholic_i";
    public const string ACHIEVEMENT_SHOPAHOLIC_II = "achievement_shopaholic_ii";
    public const string ACHIEVEMENT_SHOPAHOLIC_III = "achievement_shopaholic_iii";
    public const string ACHIEVEMENT_FASHION_DESIGNER_I = "achievement_fashion_designer_i";
    public const string ACHIEVEMENT_FASHION_DESIGNER_II = "achievement_fashion_designer_ii";
    public const string ACHIEVEMENT_FASHION_DESIGNER_III = "achievement_fashion_designer_iii";
    public const string ACHIEVEMENT_MAKEOVER_MAGICIAN_I = "achievement_makeover_magician_i";
    public const string ACHIEVEMENT_MAKEOVER_MAGICIAN_II = "achievement_makeover_magician_ii";
    public const string ACHIEVEMENT_MAKEOVER_MAGICIAN_III = "achievement_makeover_magician_iii";
    public const string ACHIEVEMENT_FASHION_DIVAS_I = "achievement_fashion_divas_i";
    public const string ACHIEVEMENT_FASHION_DIVAS_II = "achievement_fashion_divas_ii";
    public const string ACHIEVEMENT_FASHION_DIVAS_III = "achievement_fashion_divas_iii";

    public const string LEADERBOARD_FAME_FACTOR = "leaderboard_fame_factor";

    /// <summary>
    /// 共用資料
    /// </summary>
    private GameCenterRecordModel recordModel;
    private CharacterProfileData profileData;


    /// <summary>
    /// 靜態單例
    /// </summary>
    private static GameCenterData _instance;

    /// <summary>
    /// Private, so Instance is the only way to get an object. The model and profile are fetched
    /// once here, so both must be available before Instance is first read.
    /// </summary>
    private GameCenterData()
    {
        recordModel = TallenorRoot.GetInstance<GameCenterRecordModel>();
        profileData = CharacterProfileData.Instance;

    }

    public static GameCenterData Instance
    {
        get
        {
            // Created on the first read and reused on every read after that.
            if (_instance == null)
            {
                _instance = new GameCenterData();
            }
            return _instance;
        }
    }

    //----------------公開函數-----------------//


    public void SetNailFreakAchievements(string itemId)
    {
        //已經有紀錄
        if (recordModel.NailFreakAchievementsList.Contains(itemId))
        {
            return;
        }
        // Duplicate ids return early above, so the list count equals the number of distinct ids
        // and grows by at most one per call; a threshold is matched only on the call that reaches
        // it.
        recordModel.NailFreakAchievementsList.Add(itemId);//紀錄id
        // Assigning the list to its own property leaves the list unchanged; any effect comes from
        // the model's setter.
        recordModel.NailFreakAchievementsList = recordModel.NailFreakAchievementsList;//儲存achievements次數
        string achievementaId = string.Empty;
        // Only exact counts reward: the 5th, 10th and 20th distinct ids unlock levels I, II and
        // III and add 20, 50 and 100 fans. Any other count leaves achievementaId empty, so nothing
        // is reported.
        switch (recordModel.NailFreakAchievementsList.Count)
        {
            case 5:
                achievementaId = ACHIEVEMENT_NAIL_FREAK_I;
                profileData.FunsNum += 20;
                break;
            case 10:
                achievementaId = ACHIEVEMENT_NAIL_FREAK_II;
                profileData.FunsNum += 50;
                break;
            case 20:
                achievementaId = ACHIEVEMENT_NAIL_FREAK_III;
                profileData.FunsNum += 100;
                break;
        }
        if (!string.IsNullOrEmpty(achievementaId))
        {
            // The progress value sent is always 100; nothing is reported between thresholds.
            TallenorGcGpgsService.Instance.SetAchievementProgressByName(achievementaId, 100);
            UnityEngine.Debug.LogError("Achievement " + achievementaId);
        }
    }

    public void AddHairSalonConmpleteTimes()
    {
        recordModel.CompleteHairSclonTime ++;
        string achievementaId = string.Empty;
        switch (recordModel.CompleteHairSclonTime)
        {
            case 2:
                achievementaId = ACHIEVEMENT_HAIR_MASTER_I;
                profileData.FunsNum += 25;
                break;
            case 8:
                achievementaId = ACHIEVEMENT_HAIR_MASTER_II;
                profileData.FunsNum += 50;
                break;
            case 16:
                achievementaId = ACHIEVEMENT_HAIR_MASTER_III;
                profileData.FunsNum += 100;
                break;

        }
        if (!string.IsNullOrEmpty(achievementaId))
        {
            TallenorGcGpgsService.Instance.SetAchievementProgressByName(achievementaId, 100);
            UnityEngine.Debug.LogError("Achievement " + achievementaId);
        }
    }

    public void SetShopaholicAchievements(string itemId)
    {
        if(recordModel.ShopAchievementsList.Contains(itemId))
        {
            return;
        }
        recordModel.ShopAchievementsList.Add(itemId);//紀錄id
        recordModel.ShopAchievementsList = recordModel.ShopAchievementsList;
        string achievementaId = string.Empty;
        // Thresholds are 20, 50 and 150 distinct ids, with rewards of 25, 50 and 100 fans.
        switch (recordModel.ShopAchievementsList.Count)
        {
            case 20:
                achievementaId = ACHIEVEMENT_SHOPAHOLIC_I;
                profileData.FunsNum += 25;
                break;
            case 50:
                achievementaId = ACHIEVEMENT_SHOPAHOLIC_II;
                profileData.FunsNum += 50;
                break;
            case 150:
                achievementaId = ACHIEVEMENT_SHOPAHOLIC_III;
                profileData.FunsNum += 100;
                break;
        }
        if (!string.IsNullOrEmpty(achievementaId))
        {
            TallenorGcGpgsService.Instance.SetAchievementProgressByName(achievementaId, 100);
            UnityEngine.Debug.LogError("Achievement " + achievementaId);
        }
    }

    public void SetFashionDesignerAchievements(string itemId)
    {
        if (recordModel.FashionDesignerAchievementsList.Contains(itemId))
        {
            return;
        }
        recordModel.FashionDesignerAchievementsList.Add(itemId);//紀錄id
        recordModel.FashionDesignerAchievementsList = recordModel.FashionDesignerAchievementsList;
        string achievementaId = string.Empty;
        // Thresholds are 10, 50 and 150 distinct ids, with rewards of 25, 50 and 100 fans.
        switch (recordModel.FashionDesignerAchievementsList.Count)
        {
            case 10:
                achievementaId = ACHIEVEMENT_FASHION_DESIGNER_I;
                profileData.FunsNum += 25;
                break;
            case 50:
                achievementaId = ACHIEVEMENT_FASHION_DESIGNER_II;
                profileData.FunsNum += 50;
                break;
            case 150:
                achievementaId = ACHIEVEMENT_FASHION_DESIGNER_III;
                profileData.FunsNum += 100;
                break;
        }
        if (!string.IsNullOrEmpty(achievementaId))
        {
            TallenorGcGpgsService.Instance.SetAchievementProgressByName(achievementaId, 100);
            UnityEngine.Debug.LogError("Achievement " + achievementaId);
        }
    }

    public void SetMakeUpAchievements(string itemId)
    {
        if (recordModel.MakeUpAchievementsList.Contains(itemId))
        {
            return;
        }
        recordModel.MakeUpAchievementsList.Add(itemId);//紀錄id
        recordModel.MakeUpAchievementsList = recordModel.MakeUpAchievementsList;
        string achievementaId = string.Empty;
        // Thresholds are 10, 30 and 80 distinct ids, with rewards of 25, 50 and 100 fans.
        switch (recordModel.MakeUpAchievementsList.Count)
        {
            case 10:
                achievementaId = ACHIEVEMENT_MAKEOVER_MAGICIAN_I;
                profileData.FunsNum += 25;
                break;
            case 30:
                achievementaId = ACHIEVEMENT_MAKEOVER_MAGICIAN_II;
                profileData.FunsNum += 50;
                break;
            case 80:
                achievementaId = ACHIEVEMENT_MAKEOVER_MAGICIAN_III;
                profileData.FunsNum += 100;
                break;
        }
        if (!string.IsNullOrEmpty(achievementaId))
        {
            TallenorGcGpgsService.Instance.SetAchievementProgressByName(achievementaId, 100);
            UnityEngine.Debug.LogError("Achievement " + achievementaId);
        }
    }
    public void AddFashionDivasTimes()
    {
        // Every call counts, as in AddHairSalonConmpleteTimes; 2, 8 and 20 wins unlock the three
        // levels.
        recordModel.WinTimes++;
        string achievementaId = string.Empty;
        switch (recordModel.WinTimes)
        {
            case 2:
                achievementaId = ACHIEVEMENT_FASHION_DIVAS_I;
                profileData.FunsNum += 25;
                break;
            case 8:
                achievementaId = ACHIEVEMENT_FASHION_DIVAS_II;
                profileData.FunsNum += 50;
                break;
            case 20:
                achievementaId = ACHIEVEMENT_FASHION_DIVAS_III;
                profileData.FunsNum += 100;
                break;
        }
        if (!string.IsNullOrEmpty(achievementaId))
        {
            TallenorGcGpgsService.Instance.SetAchievementProgressByName(achievementaId, 100);
            UnityEngine.Debug.LogError("Achievement " + achievementaId);
        }
    }

    /// <summary>
    /// 排行榜:FAME FACTOR
    /// </summary>
    public void SendLeaderBoard(int value)
    {
        // The value is sent as given; nothing here compares it with an earlier score.
        TallenorGcGpgsService.Instance.SetLeaderboardScoreByName(LEADERBOARD_FAME_FACTOR, value);
    }
}
