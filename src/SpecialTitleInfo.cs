/// <summary>
/// A festival title on sale. PriceType 2 is paid in soul; BuyTitleType.Rmb goes through the
/// recharge purchase of CommodityId.
/// </summary>
public class SpecialTitleInfo
{
    public int TitleId { get; set; }

    public int PriceType { get; set; }

    public int Price { get; set; }

    public int CommodityId { get; set; }
}
