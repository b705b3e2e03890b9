using System.Collections.Generic;

/// <summary>
/// One defence of the player's arena rank against another player, as the server sends it.
/// FightTime is the minutes since the fight.
/// </summary>
public class ArenaDefendInfo
{
    /// <summary>
    /// 1 when the defence was won.
    /// </summary>
    public int IsWin { get; set; }

    public string PlayerName { get; set; }

    public int OldRank { get; set; }

    public int NewRank { get; set; }

    public int FightTime { get; set; }

    public List<ArenaFightCharacterInfo> OppoCharacterInfos { get; set; }

    public List<ArenaFightCharacterInfo> GetOppoCharacterInfos()
    {
        return OppoCharacterInfos;
    }
}
