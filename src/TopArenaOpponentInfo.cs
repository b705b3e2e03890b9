using System.Collections.Generic;

/// <summary>
/// The opponent of a ranked-arena (or warriors) fight: one entry per opponent team.
/// </summary>
public class TopArenaOpponentInfo
{
    public List<TopArenaOpponentCharacterInfo> OpponentCharacterInfos { get; set; }

    public List<TopArenaOpponentCharacterInfo> GetOpponentCharacterInfos()
    {
        return OpponentCharacterInfos;
    }
}
