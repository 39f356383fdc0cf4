/*
 * Describes one daily reward: its type plus either a dress holder or a coin amount, depending on
 * the constructor used.
 */
using UnityEngine;

public class DailyRewardItemData {
    public DailyRewardType type;

    public string ItemId;

		public ZenmeNia.TallenorDressItemHolder itemData;//if Reward is dress
		public int CoinNum;
    /// <summary>
    /// Neither constructor sets this field or ItemId.
    /// </summary>
    public bool IsNeedRV;

    public DailyRewardItemData(DailyRewardType type, ZenmeNia.TallenorDressItemHolder dressData)
    {
        this.type = type;
        itemData = dressData;
    }

    public DailyRewardItemData(DailyRewardType type, int coinnum)
    {
        this.type = type;
        CoinNum = coinnum;
    }
}
