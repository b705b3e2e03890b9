/// <summary>
/// Side of a fighter. MaxCount is the number of sides and also marks "both sides" where a single
/// camp is expected.
/// </summary>
public enum Camp
{
    Player,
    /// <summary>
    /// The player's side, as the passive skills name it.
    /// </summary>
    Ally = Player,
    Enemy,
    MaxCount,
}
