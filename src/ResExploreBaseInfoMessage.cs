using System.Collections.Generic;

/// <summary>
/// Explore state of the day: remaining seconds, challenges left and bought, last round's team.
/// </summary>
public class ResExploreBaseInfoMessage : Message
{
    public List<int> LastRoundAcotrList { get; set; }
    public int LessTime { get; set; }
    public int ChallengeTimes { get; set; }
    public int BoughtTimes { get; set; }

    public List<int> GetLastRoundAcotrList()
    {
        return LastRoundAcotrList;
    }
}
