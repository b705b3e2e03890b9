/// <summary>
/// Result of a platform payment; Result 0 is success, Price is in 1/100 units.
/// </summary>
public class ResRechargeMessage : Message
{
    public int CommodityId { get; set; }

    public int Result { get; set; }

    public string OrderId { get; set; }

    public int Price { get; set; }

    public int BuyTime { get; set; }
}
