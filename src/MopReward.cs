using System.Collections.Generic;

/// <summary>
/// The rewards of one girl's date in a fast date.
/// </summary>
public class MopReward
{
    public int GirlId { get; set; }
    public List<ItemInfo> RewardInfo { get; set; }

    public List<ItemInfo> GetRewardInfo()
    {
        return RewardInfo;
    }
}
