/// <summary>
/// What a daily bonus box holds: gold or a dress item.
/// </summary>
public enum DailyRewardType
{
    Gold,
    Dress,
}
