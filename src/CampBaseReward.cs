/// <summary>
/// One reward (or cost) item of an event entry.
/// </summary>
public class CampBaseReward
{
    public ItemInfo ItemInfo { get; set; }
}
