/// <summary>
/// Buys the slot Index of the shop.
/// </summary>
public class ReqBuyShopItemMessage : Message
{
    public int ShopType { get; set; }

    public int Index { get; set; }
}
