/// <summary>
/// Daily multi-recharge record of a commodity.
/// </summary>
public class MultiRechargeInfo
{
    public int CommodityId { get; set; }
}
