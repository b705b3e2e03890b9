/// <summary>
/// Starts a draw; Type is a LotteryType, IsFree 1 for a free draw.
/// </summary>
public class ReqStartLotteryMessage : Message
{
    public int Type { get; set; }

    public int IsFree { get; set; }
}
