/// <summary>
/// Buys lottery tickets with soul; Type 0 is the silver ticket (5121), 1 the gold one (5122).
/// </summary>
public class ReqBuyLotteryItemMessage : Message
{
    public int Type { get; set; }

    public int Num { get; set; }
}
