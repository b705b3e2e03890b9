using System.Collections.Generic;

/// <summary>
/// Reward of one place in a recharge or consume ranking.
/// </summary>
public class RankingReward
{
    public RankingReward()
    {
        RewardList = new List<RewardItem>();
    }

    public int Rank { get; set; }

    public List<RewardItem> RewardList { get; set; }
}
