/// <summary>
/// One achievement of the player: Status is a CondtionRewardMissionStatus, Value the progress.
/// </summary>
public class AchievementInfo
{
    public int Id { get; set; }

    public int Status { get; set; }

    public int Value { get; set; }
}
