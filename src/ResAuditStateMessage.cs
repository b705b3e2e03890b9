using System.Collections.Generic;

/// <summary>
/// Review (audit) state of the server and the channels with asynchronous loading and with the
/// content check.
/// </summary>
public class ResAuditStateMessage : Message
{
    /// <summary>
    /// 0 while the server is in review.
    /// </summary>
    public int State { get; set; }
    public List<string> PfList { get; set; }
    public List<string> CheckSexyChanel { get; set; }

    public List<string> GetPfList()
    {
        return PfList;
    }

    public List<string> GetCheckSexyChanel()
    {
        return CheckSexyChanel;
    }
}
