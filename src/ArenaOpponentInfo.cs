using System.Collections.Generic;

public class ArenaOpponentInfo
{
    public long PlayerId { get; set; }

    public string PlayerName { get; set; }

    public int PlayerLevel { get; set; }

    public int Rank { get; set; }

    /// <summary>
    /// Empty when the opponent is in no gang.
    /// </summary>
    public string GangName { get; set; }

    public List<ArenaFightCharacterInfo> OppoCharacterInfos { get; set; }

    public List<ArenaFightCharacterInfo> GetOppoCharacterInfos()
    {
        return OppoCharacterInfos;
    }
}
