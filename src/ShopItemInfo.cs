/// <summary>
/// One slot of a shop: its Index in the shop and the catalog entry (ShopBaseInfo) it sells.
/// </summary>
public class ShopItemInfo
{
    public int Index { get; set; }

    public int ShopItemId { get; set; }

    public bool IsSellOut { get; set; }
}
