/// <summary>
/// Soul bingo state; the multiples are scaled by 10000.
/// </summary>
public class ResRechargeSoulBingoMessage : Message
{
    public int Count { get; set; }

    public int MaxMultiple { get; set; }

    public int CurMultiple { get; set; }
}
