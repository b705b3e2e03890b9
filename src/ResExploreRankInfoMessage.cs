using System.Collections.Generic;

/// <summary>
/// The explore rank list, best first.
/// </summary>
public class ResExploreRankInfoMessage : Message
{
    public List<ExploreRankBean> ExploreRankList { get; set; }

    public List<ExploreRankBean> GetExploreRankList()
    {
        return ExploreRankList;
    }
}
