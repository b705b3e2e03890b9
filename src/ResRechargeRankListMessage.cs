/*
 * Carries recharge rank entries; the list starts empty and GetRankInfo returns that same list
 * object.
 */
using System.Collections.Generic;

public class ResRechargeRankListMessage : Message
{
    public ResRechargeRankListMessage()
    {
        RankInfo = new List<RechargeRankBean>();
    }

    public List<RechargeRankBean> RankInfo { get; set; }

    public List<RechargeRankBean> GetRankInfo()
    {
        return RankInfo;
    }
}
