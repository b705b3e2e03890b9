/// <summary>
/// Three follow states; values count up from 0 in declared order, Idle first.
/// </summary>
public enum FollowState
{
    Idle,
    run,
    Dash,
}
