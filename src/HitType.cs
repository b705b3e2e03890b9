/// <summary>
/// Kind of hit reported by ActorAttackState.OnHitEvent.
/// </summary>
public enum HitType
{
    Normal,
    Trigger,
    DOT,
    Success,
}
