using System.Collections.Generic;

/// <summary>
/// The win-count treasure reward, sent when the wins reach ArenaSetting.AwardCondition.
/// </summary>
public class ResArenaRewardMessage : Message
{
    public List<ItemInfo> RewardList { get; set; }

    public int TotalWinTimes { get; set; }
}
