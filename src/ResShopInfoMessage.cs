using System.Collections.Generic;

/// <summary>
/// Full state of one shop: its slots, seconds to the next automatic refresh, discount (10000 = no
/// discount), level and refresh flags.
/// </summary>
public class ResShopInfoMessage : Message
{
    public ResShopInfoMessage()
    {
        ItemList = new List<ShopItemInfo>();
    }

    public int ShopType { get; set; }

    public List<ShopItemInfo> ItemList { get; set; }

    public int RefreshCD { get; set; }

    public int DiscountNum { get; set; }

    public int Level { get; set; }

    public bool IsFreeRefresh { get; set; }

    public bool IsEnableSoulRefresh { get; set; }
}
