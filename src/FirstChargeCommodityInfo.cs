/// <summary>
/// First-charge record of a commodity.
/// </summary>
public class FirstChargeCommodityInfo
{
    public int CommodityId { get; set; }
}
