/// <summary>
/// Reply to a soul-priced purchase; Result 0 is success, BuyTime the new purchase count.
/// </summary>
public class ResBuySoulItemMessage : Message
{
    public int Result { get; set; }

    public int CommodityId { get; set; }

    public int BuyTime { get; set; }
}
