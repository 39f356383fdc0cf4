/*
 * Keeps the daily bonus state in a singleton created on first use. It holds a reward pool built
 * once from the current role's unowned items in six clothing categories, plus six fixed gold
 * amounts. It also holds three values saved through GameRecordStateModel: the day counter and two
 * time stamps. Each saved value is cached in a field and written through on set. Time stamps are
 * strings read as whole seconds since 1970 in local time, and the availability checks compare them
 * with DateTime.Now. The popup fills dailyRewardRate and CoinDatasTemp before GetRandomReward
 * draws from them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZenmeNia;
using Game;

public class DailyBounsData
{

    static private DailyBounsData _instance;

    public TallenorAssetControl dressHolderControl
    {
        get
        {
            return TallenorRoot.GetInstance<TallenorAssetControl>();
        }
    }

    public GameRecordStateModel recordStateModel
    {
        get
        {
            return TallenorRoot.GetInstance<GameRecordStateModel>();
        }
    }

    public TallenorRoleControl roleControl
    {
        get
        {
            return TallenorRoot.GetInstance<TallenorRoleControl>();
        }
    }

    public List<DailyRewardItemData> AllRewardItemDatas_Dress;
    public List<DailyRewardItemData> AllRewardItemDatas_Coin;
    public Dictionary<GameObject, GiftSymbolControl> moveSelfAndTarget;
    /// <summary>
    /// Gold/Dress draw tickets; filled by the popup before each showing, and each draw removes one.
    /// </summary>
    public List<DailyRewardType> dailyRewardRate;

    /// <summary>
    /// Per-showing copy of the coin pool, so gold draws can remove entries without touching
    /// AllRewardItemDatas_Coin.
    /// </summary>
    public List<DailyRewardItemData> CoinDatasTemp;
    public List<DailyRewardItemData> mRecordGetGifts;

    public List<TallenorDressItemHolder> mRewardItemsData;

    #region Recordtime count
    string DailyProgress = "Daily_Progress";
    /// <summary>
    /// -1 means not yet loaded from the record store; any value of 0 or more is taken as loaded.
    /// </summary>
    int curDailyProgress = -1;

    string LastRecordTimekey = "Last_RecordTime";
    /// <summary>
    /// Empty means not loaded, so a stored empty stamp is read again from the store on every get.
    /// </summary>
    string lasterRecordTime = string.Empty;

    string LastLevelGameTimekey = "Last_LevelGame";
    string lasterLevelGameTime = string.Empty;
    #endregion


    /// <summary>
    /// The first access runs the constructor, which builds the reward pools, so the role control
    /// must already be reachable through TallenorRoot.
    /// </summary>
    public static DailyBounsData Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new DailyBounsData();
            }

            return _instance;
        }
    }


    private DailyBounsData()
    {
        InitRewardData();
    }

    public void Init()
    {

    }

    /// <summary>
    /// Dress entries come from items the role does not own yet, so the pool reflects ownership at
    /// the moment the singleton is created.
    /// </summary>
    void InitRewardData()
    {


        moveSelfAndTarget = new Dictionary<GameObject, GiftSymbolControl>();

        AllRewardItemDatas_Dress = new List<DailyRewardItemData>();

        AllRewardItemDatas_Coin = new List<DailyRewardItemData>();


        mRewardItemsData = new List<TallenorDressItemHolder>();

        mRecordGetGifts = new List<DailyRewardItemData>();

        List<TallenorRoleDressItemHolder> allItems = GetAvialeDressItem();

        foreach (TallenorRoleDressItemHolder item in allItems)
        {
            AllRewardItemDatas_Dress.Add(new DailyRewardItemData(DailyRewardType.Dress, item.LinkedDressItemHolder));
        }

        // Six coin entries, with 50 listed twice, so a uniform pick lands on 50 with odds 2/6 and
        // on each other amount with odds 1/6.
        AllRewardItemDatas_Coin.Add(new DailyRewardItemData(DailyRewardType.Gold, 30));
        AllRewardItemDatas_Coin.Add(new DailyRewardItemData(DailyRewardType.Gold, 50));
        AllRewardItemDatas_Coin.Add(new DailyRewardItemData(DailyRewardType.Gold, 50));

        AllRewardItemDatas_Coin.Add(new DailyRewardItemData(DailyRewardType.Gold, 100));

        AllRewardItemDatas_Coin.Add(new DailyRewardItemData(DailyRewardType.Gold, 200));

        AllRewardItemDatas_Coin.Add(new DailyRewardItemData(DailyRewardType.Gold, 300));

    }

    List<TallenorRoleDressItemHolder> GetAvialeDressItem()
    {
        List<string> switchingTypes = new List<string>() { "dress",
         "top",
         "bottom",
         "shoes",
         "stockings",
         "accessories"
        };

        TallenorRoleDressHolder dressHolder = roleControl.CurRole.Dress.DressHolder;
        return dressHolder.GetUnOwnedItemHolders(switchingTypes, true);
    }

    #region gameRecord

    public int CurDailyProgress
    {
        get
        {
            // Lazy load: a missing key is seeded with day 1 before it is read, so a fresh save
            // starts on day 1.
            if (curDailyProgress < 0)
            {
                if (!recordStateModel.HasKey(DailyProgress))
                {
                    recordStateModel.SetData(DailyProgress, 1);
                }

                curDailyProgress = recordStateModel.GetInt(DailyProgress);
            }

            return curDailyProgress;
        }

        // Updates the cache and the store together so later reads agree.
        set
        {
            curDailyProgress = value;
            recordStateModel.SetData(DailyProgress, value);
        }
    }

    public string LastRecordTime
    {
        get
        {
            if (string.IsNullOrEmpty(lasterRecordTime))
            {

                if (!recordStateModel.HasKey(LastRecordTimekey))
                {
                    recordStateModel.SetData(LastRecordTimekey, string.Empty);
                }

                lasterRecordTime = recordStateModel.GetString(LastRecordTimekey);
            }

            return lasterRecordTime;
        }
        set
        {
            lasterRecordTime = value;
            recordStateModel.SetData(LastRecordTimekey, value);
        }

    }

    public void RecordTime()
    {
        LastRecordTime = CCTool.RecordCurTime();
    }


    public string LastLevelGameTime
    {
        get
        {
            if (string.IsNullOrEmpty(lasterLevelGameTime))
            {

                if (!recordStateModel.HasKey(LastLevelGameTimekey))
                {
                    recordStateModel.SetData(LastLevelGameTimekey, string.Empty);
                }

                lasterLevelGameTime = recordStateModel.GetString(LastLevelGameTimekey);
            }

            return lasterLevelGameTime;
        }
        set
        {
            lasterLevelGameTime = value;
            recordStateModel.SetData(LastLevelGameTimekey, value);
        }
    }

    public void RecordLeveTime()
    {
        LastLevelGameTime = CCTool.RecordCurTime();
    }

    /// <summary>
    /// False when no level stamp exists; otherwise true once at least 2 full days have passed since
    /// it.
    /// </summary>
    public bool LevelGameOverTwoDays
    {
        get
        {
            if (string.IsNullOrEmpty(LastLevelGameTime))
            {
                return false;
            }

            return CalculationTimeOverDays(LastLevelGameTime, 2);
        }
    }

    /// <summary>
    /// This getter also writes state. With no pick stamp, the gift is available. If the level stamp
    /// is 2 or more days old, progress resets to day 1, both stamps are cleared and the gift is
    /// available. Otherwise the level stamp is renewed to now, which restarts the two-day window,
    /// and the result is whether a full day has passed since the last pick.
    /// </summary>
    public bool DailyGiftAvailable
    {
        get
        {

            if (string.IsNullOrEmpty(LastRecordTime))
            {
                return true;
            }


            if (LevelGameOverTwoDays)
            {
                CurDailyProgress = 1;
                LastLevelGameTime = string.Empty;
                LastRecordTime = string.Empty;

                return true;
            }

            RecordLeveTime();

            return CalculationTimeOverDays(LastRecordTime, 1);
        }
    }



    /// <summary>
    /// The next gift unlocks exactly one day after the stored pick time.
    /// </summary>
    public DateTime GetUnlockTime()
    {
        DateTime lastRecordTime = StringConverToDateTime(LastRecordTime);
        Debug.LogError(lastRecordTime);

        lastRecordTime = lastRecordTime.AddDays(1f);
        Debug.LogError(lastRecordTime);

        return lastRecordTime;
    }


    /// <summary>
    /// A stamp in the future gives false. Otherwise the elapsed days are compared. For example, a
    /// pick made 25 hours ago gives 1.04 days, which passes overDays 1 but not overDays 2.
    /// </summary>
    public bool CalculationTimeOverDays(string unixtime, int overDays)
    {
        DateTime lastRecordTime = StringConverToDateTime(unixtime);
        DateTime curTime = DateTime.Now;

        if (DateTime.Compare(lastRecordTime, curTime) > 0)
        {
            return false;
        }

        if (curTime.Subtract(lastRecordTime).TotalDays >= overDays)
        {
            return true;
        }


        return false;

    }



    /// <summary>
    /// An empty stamp maps to 1970-01-01. Otherwise seven zeros turn seconds into 100-ns ticks, so
    /// "60" becomes 600000000 ticks, or 60 s, added to the local-time epoch.
    /// </summary>
    public DateTime StringConverToDateTime(string unixTime)
    {
        if (string.IsNullOrEmpty(unixTime))
        {
            return new DateTime(1970, 1, 1);
        }

        DateTime UnixEpoch = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        long ticks = long.Parse(unixTime + "0000000");

        TimeSpan ticksTotal = new TimeSpan(ticks);
        return UnixEpoch.Add(ticksTotal);
    }


    #endregion

    /// <summary>
    /// Draws a ticket without replacement. Gold then takes an amount out of CoinDatasTemp and
    /// returns null once that copy is empty. Dress picks from the dress pool without removing the
    /// item, and falls back to a random coin entry when no dress is left.
    /// </summary>
    public DailyRewardItemData GetRandomReward()
    {
        bool isGold = true;

        // gold or dress
        int goldOrDress = UnityEngine.Random.Range(0, dailyRewardRate.Count);


        isGold = dailyRewardRate[goldOrDress] == DailyRewardType.Gold;


        dailyRewardRate.RemoveAt(goldOrDress);

        if (isGold)
        {

            if (CoinDatasTemp == null || CoinDatasTemp.Count <= 0)
            {
                return null;
            }

            int index = UnityEngine.Random.Range(0, CoinDatasTemp.Count);

            DailyRewardItemData curReward = CoinDatasTemp[index];

            CoinDatasTemp.RemoveAt(index);

            return curReward;
        }

        if (AllRewardItemDatas_Dress == null || AllRewardItemDatas_Dress.Count <= 0)
        {
            return AllRewardItemDatas_Coin[UnityEngine.Random.Range(0, AllRewardItemDatas_Coin.Count)];
        }

        return AllRewardItemDatas_Dress[UnityEngine.Random.Range(0, AllRewardItemDatas_Dress.Count)];
    }

    /// <summary>
    /// Gold rewards are ignored. For dress rewards, only the first entry with the same item id is
    /// removed, so that item cannot be drawn again in this session.
    /// </summary>
    public void RemoveDressRewardItem(DailyRewardItemData data)
    {
        if (data.type == DailyRewardType.Gold)
        {
            return;
        }


        for (int i = 0; i < AllRewardItemDatas_Dress.Count; i++)
        {
            if (data.itemData.id.Equals(AllRewardItemDatas_Dress[i].itemData.id))
            {
                AllRewardItemDatas_Dress.RemoveAt(i);
                break;
            }

        }
    }
}
