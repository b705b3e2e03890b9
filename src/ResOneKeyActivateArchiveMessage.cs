using System.Collections.Generic;

/// <summary>
/// The answer to ReqOneKeyActivateArchiveMessage: Result 0 and the entries activated.
/// </summary>
public class ResOneKeyActivateArchiveMessage : Message
{
    public int Result { get; set; }

    public List<ArchiveInfo> ArchiveInfoList { get; set; }

    public List<ArchiveInfo> GetArchiveInfoList()
    {
        return ArchiveInfoList;
    }
}
