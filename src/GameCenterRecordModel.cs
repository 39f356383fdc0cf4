/*
 * Wraps a stored GameCenterRecordData record: each property reads one field of _data, and each
 * setter writes that field and then calls Save(), so every assignment is persisted straight away.
 */
using System.Collections.Generic;
using TabTale;

public class GameCenterRecordModel : StateModel<GameCenterRecordData> {
    public GameCenterRecordModel() {
    }
    /// <summary>
    /// Adding to or removing from a list got from this getter changes _data without calling Save;
    /// only assigning the property triggers Save.
    /// </summary>
    public List<string> NailFreakAchievementsList {
        get {
            return _data.nailFreakAchievementsList;
        }
        set {
            _data.nailFreakAchievementsList = value;
            Save();
        }
    }
    public int CompleteHairSclonTime {
        get {
            return _data.completeHairSclonTime;
        }
        set {
            _data.completeHairSclonTime = value;
            Save();
        }
    }
    public List<string> ShopAchievementsList {
        get {
            return _data.shopAchievementsList;
        }
        set {
            _data.shopAchievementsList = value;
            Save();
        }
    }
    public List<string> FashionDesignerAchievementsList {
        get {
            return _data.fashionDesignerAchievementsList;
        }
        set {
            _data.fashionDesignerAchievementsList = value;
            Save();
        }
    }
    public List<string> MakeUpAchievementsList {
        get {
            return _data.makeUpAchievementsList;
        }
        set {
            _data.makeUpAchievementsList = value;
            Save();
        }
    }
    /// <summary>
    /// Incrementing with WinTimes++ reads, writes and calls Save once per step.
    /// </summary>
    public int WinTimes {
        get {
            return _data.winTimes;
        }
        set {
            _data.winTimes = value;
            Save();
        }
    }
}
