/// <summary>
/// Reaction of an actor to a hit; None when it is not reacting.
/// </summary>
public enum ActorOnHurtState
{
    None,
    Floating,
}
