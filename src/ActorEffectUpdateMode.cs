/// <summary>
/// Whether an actor's attached effect is put on or taken off.
/// </summary>
public enum ActorEffectUpdateMode
{
    Add,
    Remove,
}
