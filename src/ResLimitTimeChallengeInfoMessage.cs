using System.Collections.Generic;

/// <summary>
/// The player's running limit-time challenges.
/// </summary>
public class ResLimitTimeChallengeInfoMessage : Message
{
    public List<LimitTimeChallengeInfo> Challenges { get; set; }
}
