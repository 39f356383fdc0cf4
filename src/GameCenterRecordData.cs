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
        return "GameCenterRecord";
    }

    public string ToLogString()
    {
        return "nailFreakAchievementsListCount:" + nailFreakAchievementsList.Count;
    }

    public IStateData Clone()
    {
        GameCenterRecordData data = new GameCenterRecordData();
        // The lists are assigned, not copied, so the clone and this object share them; only the
        // two counters are independent.
        data.nailFreakAchievementsList = nailFreakAchievementsList;
        data.completeHairSclonTime = completeHairSclonTime;
        data.shopAchievementsList = shopAchievementsList;
        data.fashionDesignerAchievementsList = fashionDesignerAchievementsList;
        data.makeUpAchievementsList = makeUpAchievementsList;
        data.winTimes = winTimes;
        return data;
    }
}
