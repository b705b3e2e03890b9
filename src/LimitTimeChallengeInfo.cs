/// <summary>
/// A running limit-time challenge: its id and the seconds it has left.
/// </summary>
public class LimitTimeChallengeInfo
{
    public int ChallengeId { get; set; }
    public int LeftTime { get; set; }
}
