/// <summary>
/// Purchase record of a commodity: how many times it was bought.
/// </summary>
public class NormalCommodityInfo
{
    public int CommodityId { get; set; }

    public int BuyTime { get; set; }
}
