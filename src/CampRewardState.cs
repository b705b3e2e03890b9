/// <summary>
/// NotReached (also named UnReach) is 0, the default of a camp entry the server did not mark.
/// OverDue: the day of the entry has passed unclaimed.
/// </summary>
public enum CampRewardState
{
    NotReached,
    Reached,
    Rewarded,
    TimeNotReach,
    OverDue,
    UnReach = NotReached,
}
