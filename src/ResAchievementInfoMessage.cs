/// <summary>
/// One achievement whose status or progress changed.
/// </summary>
public class ResAchievementInfoMessage : Message
{
    public AchievementInfo Info { get; set; }
}
