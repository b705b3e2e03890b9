/// <summary>
/// Record of a bought growth card and how much of it is used.
/// </summary>
public class GrowthCardInfo
{
    public int CommodityId { get; set; }

    public int UsedValue { get; set; }
}
