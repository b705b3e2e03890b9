/// <summary>
/// Carries only CommodityId, the key RechargeBaseInfo also uses.
/// </summary>
public class ReqBuySoulItemMessage : Message
{
    public int CommodityId { get; set; }
}
