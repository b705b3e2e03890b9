using System.Collections.Generic;

/// <summary>
/// One ranking list. Type is a RechargeRankMgr.ContentType; MyRank 0 means not ranked, and
/// ImproveMoney is what the player still needs to place (recharge amounts in 1/100 units).
/// </summary>
public class RechargeRankBean
{
    public RechargeRankBean()
    {
        RankNameList = new List<string>();
    }

    public int Type { get; set; }

    public List<string> RankNameList { get; set; }

    public int MyRank { get; set; }

    public int ImproveMoney { get; set; }

    public List<string> GetRankNameList()
    {
        return RankNameList;
    }
}
