/// <summary>
/// Whether an achievement's reward can be claimed.
/// </summary>
public enum AchievementRewardCheck
{
    Success,
    NotFinish,
    Rewarded,
}
