/// <summary>
/// Lottery state from the server. A is the gold (copper box) draw, B the soul (silver box) draw;
/// the CD times are seconds left until the next free draw.
/// </summary>
public class LotteryInfo
{
    public float ACdTime { get; set; }

    public float BCdTime { get; set; }

    public int ALeftCount { get; set; }

    public int ALotteryCount { get; set; }

    public int BLotteryCount { get; set; }

    public int SilverTenFirst { get; set; }

    public int BFirstTime { get; set; }
}
