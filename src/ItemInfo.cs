/// <summary>
/// 道具id和数量
/// </summary>
public class ItemInfo
{
    public int ItemId { get; set; }
    public int ItemCount { get; set; }
}
