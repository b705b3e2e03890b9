using System.Collections.Generic;

/// <summary>
/// The discovery: its DiscoveryStatus, the team out, the characters sent today and the seconds left.
/// </summary>
public class ResDiscoveryInfoMessage : Message
{
    public int Status { get; set; }
    public List<int> Characters { get; set; }
    public List<int> TodayUsedCharacters { get; set; }
    public int LessTime { get; set; }
}
