/// <summary>
/// A catalog entry of the stores: the item sold (ShopItemDetail), its price and price currency
/// (an item id), the description text and the most of that item a player may hold (0 = no limit).
/// </summary>
public class ShopBaseInfo
{
    public int Id { get; set; }

    public ItemInfo ShopItemDetail { get; set; }

    public int Price { get; set; }

    public int PriceType { get; set; }

    public int CommodityDesc { get; set; }

    public int MaxNum { get; set; }
}
