using System.Collections.Generic;

/// <summary>
/// The BengYu bonus tiers by total star count, in ascending StarNum.
/// </summary>
public class ResPercentageListMessage : Message
{
    public List<PercentageInfo> TotalPercentageInfo { get; set; }

    public List<PercentageInfo> GetTotalPercentageInfo()
    {
        return TotalPercentageInfo;
    }
}
