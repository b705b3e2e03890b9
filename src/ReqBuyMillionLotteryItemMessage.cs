/// <summary>
/// Carries only Num; unlike ReqBuyLotteryItemMessage it has no ticket Type.
/// </summary>
public class ReqBuyMillionLotteryItemMessage : Message
{
    public int Num { get; set; }
}
