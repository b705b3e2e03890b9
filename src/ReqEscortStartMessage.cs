using System.Collections.Generic;

/// <summary>
/// Sets off with the cargo of the system, the team and its soul resonances.
/// </summary>
public class ReqEscortStartMessage : Message
{
    public int System { get; set; }
    public List<int> Characters { get; set; }
    public List<int> SoulResonanceIds { get; set; }
}
