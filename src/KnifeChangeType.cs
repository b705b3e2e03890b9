/// <summary>
/// What changed on the player's knife; None leaves the actor's knife as it is.
/// </summary>
public enum KnifeChangeType
{
    None,
}
