/*
 * Carries five commodity lists; the constructor starts each one empty, and every getter returns
 * the property's own list, so a change made through a getter changes the message.
 */
using System.Collections.Generic;

public class ResCommodityInfosMessage : Message
{
    /// <summary>
    /// Without these, a list with no entries would read as null instead of empty until a setter
    /// assigns it.
    /// </summary>
    public ResCommodityInfosMessage()
    {
        NormalInfos = new List<NormalCommodityInfo>();
        GrowthCardInfos = new List<GrowthCardInfo>();
        MonthCardInfos = new List<MonthCardInfo>();
        FistChargeInfos = new List<FirstChargeCommodityInfo>();
        MultiRechargeInfos = new List<MultiRechargeInfo>();
    }

    public List<NormalCommodityInfo> NormalInfos { get; set; }

    public List<GrowthCardInfo> GrowthCardInfos { get; set; }

    public List<MonthCardInfo> MonthCardInfos { get; set; }

    public List<FirstChargeCommodityInfo> FistChargeInfos { get; set; }

    public List<MultiRechargeInfo> MultiRechargeInfos { get; set; }

    /// <summary>
    /// Each Get method below is a plain accessor to the matching property; none of them copies or
    /// filters.
    /// </summary>
    public List<NormalCommodityInfo> GetNormalInfos()
    {
        return NormalInfos;
    }

    public List<GrowthCardInfo> GetGrowthCardInfos()
    {
        return GrowthCardInfos;
    }

    public List<MonthCardInfo> GetMonthCardInfos()
    {
        return MonthCardInfos;
    }

    public List<FirstChargeCommodityInfo> GetFistChargeInfos()
    {
        return FistChargeInfos;
    }

    public List<MultiRechargeInfo> GetMultiRechargeInfos()
    {
        return MultiRechargeInfos;
    }
}
