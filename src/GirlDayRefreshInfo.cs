/// <summary>
/// A girl's dates for the new day.
/// </summary>
public class GirlDayRefreshInfo
{
    public int GirlId { get; set; }
    public int DatingTimes { get; set; }
}
