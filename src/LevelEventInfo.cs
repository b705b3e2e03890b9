/// <summary>
/// An explore level the current run has passed.
/// </summary>
public class LevelEventInfo
{
    public int LevelId { get; set; }
}
