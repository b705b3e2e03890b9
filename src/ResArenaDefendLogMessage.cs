using System.Collections.Generic;

/// <summary>
/// The last ArenaSetting.DefendLogCount defences, newest first.
/// </summary>
public class ResArenaDefendLogMessage : Message
{
    public List<ArenaDefendInfo> DefendList { get; set; }
}
