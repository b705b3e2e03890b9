using System.Collections.Generic;

/// <summary>
/// The discovery: its DiscoveryStatus, the team out and the characters sent today.
/// </summary>
public class ResDiscoveryInfoMessage : Message
{
    public int Status { get; set; }
    public List<int> Characters { get; set; }
    public List<int> TodayUsedCharacters { get; set; }
}
