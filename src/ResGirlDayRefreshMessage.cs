using System.Collections.Generic;

/// <summary>
/// The girls' dates for the new day.
/// </summary>
public class ResGirlDayRefreshMessage : Message
{
    public List<GirlDayRefreshInfo> Infos { get; set; }

    public List<GirlDayRefreshInfo> GetInfos()
    {
        return Infos;
    }
}
