using System.Collections.Generic;

/// <summary>
/// Every entry of the running events of CampSpecialMgr; replaces what the client holds.
/// </summary>
public class ResCampExtendInfosMessage : Message
{
    public List<CampVoExtend> CampVoList { get; set; }
}
