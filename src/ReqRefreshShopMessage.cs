/// <summary>
/// Carries only ShopType, the shop key ReqShopInfoMessage also uses.
/// </summary>
public class ReqRefreshShopMessage : Message
{
    public int ShopType { get; set; }
}
