using System.Collections.Generic;

/// <summary>
/// One team of a top arena or warriors opponent.
/// </summary>
public class TopArenaOpponentCharacterInfo
{
    public List<ArenaFightCharacterInfo> OppoCharacters { get; set; }

    public List<ArenaFightCharacterInfo> GetOppoCharacters()
    {
        return OppoCharacters;
    }
}
