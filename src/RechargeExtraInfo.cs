/// <summary>
/// Extra sale info of a timed VIP gift; ExtProductId3 holds the seconds left.
/// </summary>
public class RechargeExtraInfo
{
    public int CommodityId { get; set; }

    public int DisplayType { get; set; }

    public RechargePreCondition Precondition { get; set; }

    public string ExtProductId3 { get; set; }
}
