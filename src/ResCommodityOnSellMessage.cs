/*
 * Carries the on-sale recharge entries; the list starts empty and GetOnsellList returns that same
 * list.
 */
using System.Collections.Generic;

public class ResCommodityOnSellMessage : Message
{
    public ResCommodityOnSellMessage()
    {
        OnsellList = new List<RechargeBaseInfo>();
    }

    public List<RechargeBaseInfo> OnsellList { get; set; }

    public List<RechargeBaseInfo> GetOnsellList()
    {
        return OnsellList;
    }
}
