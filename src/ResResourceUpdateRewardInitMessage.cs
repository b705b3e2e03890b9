using System.Collections.Generic;

/// <summary>
/// The resource update reward at game start: its items and whether it can still be claimed.
/// </summary>
public class ResResourceUpdateRewardInitMessage : Message
{
    /// <summary>
    /// 0 while the reward can be claimed.
    /// </summary>
    public int State { get; set; }
    public List<ItemInfo> RewardList { get; set; }

    public List<ItemInfo> GetRewardList()
    {
        return RewardList;
    }
}
