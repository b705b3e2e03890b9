/// <summary>
/// Daily limits of the soul draws and how many were used today; a limit of 0 is no limit.
/// </summary>
public class ResLotteryLimitInfoMessage : Message
{
    public int OneSoulLimit { get; set; }

    public int TodayOneSoulTime { get; set; }

    public int TenSoulLimit { get; set; }

    public int TodayTenSoulTimes { get; set; }

    public int SpecialSoulLimit { get; set; }

    public int TodaySpecialSoulTimes { get; set; }
}
