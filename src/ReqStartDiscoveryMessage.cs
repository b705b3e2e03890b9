using System.Collections.Generic;

/// <summary>
/// Sends the team on the discovery.
/// </summary>
public class ReqStartDiscoveryMessage : Message
{
    public List<int> Characters { get; set; }
}
