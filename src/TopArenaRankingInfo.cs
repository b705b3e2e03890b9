using System.Collections.Generic;

/// <summary>
/// A ranked top arena player with the teams he fought with.
/// </summary>
public class TopArenaRankingInfo
{
    public List<TopArenaRankingFightTeamInfo> FightTeamInfos { get; set; }

    public List<TopArenaRankingFightTeamInfo> GetFightTeamInfos()
    {
        return FightTeamInfos;
    }
}
