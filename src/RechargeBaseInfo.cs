using System.Collections.Generic;

/// <summary>
/// One commodity of the top-up store as the server lists it.
/// </summary>
public class RechargeBaseInfo
{
    public RechargeBaseInfo()
    {
        BaseReward = new List<ItemInfo>();
        ExtraReward = new List<ItemInfo>();
    }

    public int CommodityId { get; set; }

    /// <summary>
    /// A CommodityType value.
    /// </summary>
    public int CommodityType { get; set; }

    public RechargePreCondition Precondition { get; set; }

    public int ItemID { get; set; }

    public RechargePrice CommodityPrice { get; set; }

    /// <summary>
    /// Purchase limit; 0 means unlimited.
    /// </summary>
    public int Count { get; set; }

    public int Sort { get; set; }

    public int CommodityDisplayType { get; set; }

    public string IOSAppProductId { get; set; }

    /// <summary>
    /// 1 marks a commodity that takes part in the base reward ratio activity.
    /// </summary>
    public int ActivityCommodity { get; set; }

    public int PrivilegeType { get; set; }

    public int FirstMultiple { get; set; }

    public List<ItemInfo> BaseReward { get; set; }

    public List<ItemInfo> ExtraReward { get; set; }

    public List<ItemInfo> GetBaseReward()
    {
        return BaseReward;
    }

    public List<ItemInfo> GetExtraReward()
    {
        return ExtraReward;
    }
}
