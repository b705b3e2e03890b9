/// <summary>
/// Record of a bought month card and the validity it has left.
/// </summary>
public class MonthCardInfo
{
    public int CardId { get; set; }

    public int LastTime { get; set; }
}
