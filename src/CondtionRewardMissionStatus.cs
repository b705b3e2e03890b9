/// <summary>
/// The state of a mission with a reward, such as an achievement.
/// </summary>
public enum CondtionRewardMissionStatus
{
    NotFinish,
    Finished,
    Rewarded,
}
