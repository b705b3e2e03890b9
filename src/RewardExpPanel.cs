using System.Collections.Generic;

/// <summary>
/// A reward panel for a copy's fixed rewards, which may carry experience.
/// </summary>
public class RewardExpPanel : RewardItemPanel
{
    public void SetReward(List<ItemInfo> rewards, string title, bool isShowExp)
    {
        SetReward(rewards, title);
    }
}
