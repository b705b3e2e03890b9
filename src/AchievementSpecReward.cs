/// <summary>
/// The special resources an achievement can give.
/// </summary>
public enum AchievementSpecReward
{
    Exp,
    Gold,
    Linzi,
    Soul,
}
