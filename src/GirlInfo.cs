using System.Collections.Generic;

/// <summary>
/// A met girl as the server keeps her: worn and owned dresses, dates left today, the dating
/// cooldown (seconds) and the dating level.
/// </summary>
public class GirlInfo
{
    public int GirlId { get; set; }
    public int NowDress { get; set; }
    public List<int> DressIds { get; set; }
    public int DatingTimes { get; set; }
    public int DatingCD { get; set; }
    public int DatingLevel { get; set; }

    public List<int> GetDressIds()
    {
        return DressIds;
    }
}
