/// <summary>
/// Control effects on an actor. Each effect is counted, so two overlapping holds keep the actor
/// held until both end.
/// </summary>
public class ActorSpecialState
{
    public enum State
    {
        None,
        Hold,
        Freeze,
        Stun,
    }

    private int[] _stateCounts = new int[4];

    private bool _isFobidResetAttribute;

    /// <summary>
    /// Set when the actor is about to die, so its attributes are not reset meanwhile.
    /// </summary>
    public bool IsFobidResetAttribute
    {
        get { return _isFobidResetAttribute; }
        set { _isFobidResetAttribute = value; }
    }

    /// <summary>
    /// 被禁锢：不能行动，也不会触发被动技能
    /// </summary>
    public bool IsDebar
    {
        get { return IsInState(State.Hold) || IsInState(State.Freeze) || IsInState(State.Stun); }
    }

    /// <summary>
    /// None is always true, so None as a condition means "in any state".
    /// </summary>
    public bool IsInState(State state)
    {
        if (state == State.None)
        {
            return true;
        }
        return _stateCounts[(int)state] > 0;
    }

    public void Enter(State state)
    {
        _stateCounts[(int)state]++;
    }

    public void Exit(State state)
    {
        if (_stateCounts[(int)state] > 0)
        {
            _stateCounts[(int)state]--;
        }
    }
}
