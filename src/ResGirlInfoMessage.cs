using System.Collections.Generic;

/// <summary>
/// The met girls, at game start.
/// </summary>
public class ResGirlInfoMessage : Message
{
    public List<GirlInfo> Infos { get; set; }

    public List<GirlInfo> GetInfos()
    {
        return Infos;
    }
}
