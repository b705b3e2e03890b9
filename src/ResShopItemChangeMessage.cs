/// <summary>
/// One shop slot changed, e.g. after it was bought.
/// </summary>
public class ResShopItemChangeMessage : Message
{
    public int ShopType { get; set; }

    public ShopItemInfo ShopItem { get; set; }
}
