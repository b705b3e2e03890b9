/// <summary>
/// The player's own arena standing.
/// </summary>
public class ArenaInfo
{
    public int Rank { get; set; }

    public int BestRank { get; set; }

    /// <summary>
    /// Fights left today.
    /// </summary>
    public int LeftCount { get; set; }
}
