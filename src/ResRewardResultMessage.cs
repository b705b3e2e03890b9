using System.Collections.Generic;

/// <summary>
/// Rewards given by a system; SystemType is a SystemType value.
/// </summary>
public class ResRewardResultMessage : Message
{
    public int SystemType { get; set; }
    public List<ItemInfo> RewardInfo { get; set; }

    public List<ItemInfo> GetRewardInfo()
    {
        return RewardInfo;
    }
}
