/*
 * One team of a ranking entry, as a list of fighter records.
 */
using System.Collections.Generic;

public class TopArenaRankingFightTeamInfo
{
    public List<TopArenaRankingFightersInfo> FightCharacters { get; set; }

    public List<TopArenaRankingFightersInfo> GetFightCharacters()
    {
        return FightCharacters;
    }
}
