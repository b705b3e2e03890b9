/// <summary>
/// The rules of AchievementCondition.compareType (an int) that count as events: the condition is
/// met once, whatever its count (see AchievementCondition.GetTargetCount).
/// </summary>
public static class CompareType
{
    public const int Equal = 0;
    public const int None = -1;
}
