/*
 * Carries the lottery reward items; the list starts empty and GetRewardList returns that same
 * list.
 */
using System.Collections.Generic;

public class ResLotteryRewardMessage : Message
{
    public ResLotteryRewardMessage()
    {
        RewardList = new List<LotteryRewardItem>();
    }

    public List<LotteryRewardItem> RewardList { get; set; }

    public List<LotteryRewardItem> GetRewardList()
    {
        return RewardList;
    }
}
