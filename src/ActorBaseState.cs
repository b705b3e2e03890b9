/// <summary>
/// Main state of a battle actor; Idle is the state between actions.
/// </summary>
public enum ActorBaseState
{
    Idle,
    Dash,
    Defend,
    Attack,
    OnHurt,
}
