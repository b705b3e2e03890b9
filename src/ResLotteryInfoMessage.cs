/// <summary>
/// Wraps one LotteryInfo, made at construction so it starts non-null.
/// </summary>
public class ResLotteryInfoMessage : Message
{
    public ResLotteryInfoMessage()
    {
        LotteryInfo = new LotteryInfo();
    }

    public LotteryInfo LotteryInfo { get; set; }
}
