/// <summary>
/// One drawn reward entry: an item id and how many were drawn.
/// </summary>
public class LotteryRewardItem
{
    public int ItemId { get; set; }

    public int ItemCount { get; set; }
}
