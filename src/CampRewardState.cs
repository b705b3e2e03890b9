/// <summary>
/// NotReached is 0, the default of a camp entry the server did not mark.
/// </summary>
public enum CampRewardState
{
    NotReached,
    Reached,
    Rewarded,
    TimeNotReach,
}
