/// <summary>
/// One character of an arena team as the server sends it.
/// </summary>
public class ArenaFightCharacterInfo
{
    public int CharacterId { get; set; }

    public int CharacterStageLevel { get; set; }

    public int GrowthLevel { get; set; }

    public int FightPower { get; set; }
}
