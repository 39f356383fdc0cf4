/*
 * Serializable state holding achievement progress: the distinct item ids for each category as
 * string lists, plus win and hair-salon counters. As an IStateData, it names itself and can
 * produce an independent copy through Clone.
 */
using System.Collections.Generic;
using TabTale;

[System.Serializable]
public class GameCenterRecordData: IStateData
{
    #region 共用資料
    public List<string> nailFreakAchievementsList = new List<string>();

    public List<string> shopAchievementsList = new List<string>();

    public List<string> fashionDesignerAchievementsList = new List<string>();

    public List<string> makeUpAchievementsList = new List<string>();

    public int winTimes = 0;

    public int completeHairSclonTime = 0;
    #endregion

    public string GetStateName()
    {
        // Fixed name that identifies this state to IStateData users.
        return "GameCenterRecord";
    }

    public string ToLogString()
    {
        // Only the nail list's size is logged.
        return "nailFreakAchievementsListCount:" + nailFreakAchievementsList.Count;
    }

    public IStateData Clone()
    {
        GameCenterRecordData data = new GameCenterRecordData();
        // The lists are copied, so the clone does not change with this object.
        data.nailFreakAchievementsList = new List<string>(nailFreakAchievementsList);
        data.completeHairSclonTime = completeHairSclonTime;
        data.shopAchievementsList = new List<string>(shopAchievementsList);
        data.fashionDesignerAchievementsList = new List<string>(fashionDesignerAchievementsList);
        data.makeUpAchievementsList = new List<string>(makeUpAchievementsList);
        data.winTimes = winTimes;
        return data;
    }
}
