/// <summary>
/// A fighter record holding a character id and its stage.
/// </summary>
public class TopArenaRankingFightersInfo
{
    public int CharacterId { get; set; }
    public int CharacterStage { get; set; }
}
