/// <summary>
/// RechargePreCondition.Type as the server sends it; 0 is no precondition.
/// </summary>
public enum PurchasePrecondition
{
    None = 0,
    PurchasedCommodity = 1,     //需要先购买某商品 (Condition = 商品ID)
    VipLevel = 2,               //需要VIP等级 (Condition = 等级)
}
