/// <summary>
/// Holds recharge and consume RechargeRankDate values, both built at construction so they start
/// non-null.
/// </summary>
public class ResSyncRechargeRankMessage : Message
{
    public ResSyncRechargeRankMessage()
    {
        Recharge = new RechargeRankDate();
        Consume = new RechargeRankDate();
    }

    public RechargeRankDate Recharge { get; set; }

    public RechargeRankDate Consume { get; set; }
}
