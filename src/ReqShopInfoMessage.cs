/// <summary>
/// Carries only ShopType, as ReqRefreshShopMessage and ReqBuyShopItemMessage do.
/// </summary>
public class ReqShopInfoMessage : Message
{
    public int ShopType { get; set; }
}
