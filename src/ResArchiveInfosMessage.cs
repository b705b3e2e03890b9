using System.Collections.Generic;

/// <summary>
/// Every archive entry of the player, sent at game start.
/// </summary>
public class ResArchiveInfosMessage : Message
{
    public List<ArchiveInfo> ArchiveInfoList { get; set; }

    public List<ArchiveInfo> GetArchiveInfoList()
    {
        return ArchiveInfoList;
    }
}
