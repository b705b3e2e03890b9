using System.Collections.Generic;

/// <summary>
/// Every entry of the running events of CampMgr; replaces what the client holds.
/// </summary>
public class ResCampInfosMessage : Message
{
    public List<CampVo> CampVoList { get; set; }
}
