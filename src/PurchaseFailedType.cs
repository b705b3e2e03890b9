/// <summary>
/// Why RechargeMgr refused a purchase; None means the request went out.
/// </summary>
public enum PurchaseFailedType
{
    None,                           //可以购买
    SoulNotEnough,                  //元宝不足
    CommodityNotOnSell,             //商品未上架
    RechargeNotOpen,                //充值未开启
    CommodityExpiry,                //商品已过期或售罄
    NotMeetPurchasePrecondition,    //不满足购买条件
    ForbiddenRecharge,              //禁止充值
}
