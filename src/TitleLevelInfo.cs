/// <summary>
/// How many titles of one title level (a TitleOverViewType value) the player has activated.
/// </summary>
public class TitleLevelInfo
{
    public int Level { get; set; }

    public int ActivateNum { get; set; }
}
