/*
 * Carries two lists of extra commodity info; each getter returns the property's own list, not a
 * copy.
 */
using System.Collections.Generic;

public class ResCommodityExtraInfoMessage : Message
{
    /// <summary>
    /// Starts both lists empty, so a message with no entries reads as empty rather than null.
    /// </summary>
    public ResCommodityExtraInfoMessage()
    {
        OnsellExtraList = new List<RechargeExtraInfo>();
        VipGiftInfos = new List<NormalCommodityInfo>();
    }

    public List<RechargeExtraInfo> OnsellExtraList { get; set; }

    public List<NormalCommodityInfo> VipGiftInfos { get; set; }

    public List<RechargeExtraInfo> GetOnsellExtraList()
    {
        return OnsellExtraList;
    }

    public List<NormalCommodityInfo> GetVipGiftInfos()
    {
        return VipGiftInfos;
    }
}
