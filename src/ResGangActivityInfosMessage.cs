using System.Collections.Generic;

/// <summary>
/// The gang's running activities and the one the gang is on, sent at game start and on change.
/// </summary>
public class ResGangActivityInfosMessage : Message
{
    public int CurActivityId { get; set; }

    public List<ActivityInfo> ActivityList { get; set; }
}
