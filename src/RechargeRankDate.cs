using System.Collections.Generic;

/// <summary>
/// State of one ranking as the server syncs it. Type 1 is open; TodayLeftTime is in seconds.
/// </summary>
public class RechargeRankDate
{
    public RechargeRankDate()
    {
        DayReward = new List<RankingReward>();
        SumReward = new List<RankingReward>();
    }

    public int Type { get; set; }

    public string StartTime { get; set; }

    public string EndTime { get; set; }

    public float TodayLeftTime { get; set; }

    public List<RankingReward> DayReward { get; set; }

    public List<RankingReward> SumReward { get; set; }

    public List<RankingReward> GetDayReward()
    {
        return DayReward;
    }

    public List<RankingReward> GetSumReward()
    {
        return SumReward;
    }
}
