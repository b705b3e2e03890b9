using System.Collections.Generic;

/// <summary>
/// Robs the cart of the player with the team.
/// </summary>
public class ReqEscortRobMessage : Message
{
    public long PlayerId { get; set; }
    public List<int> Characters { get; set; }
}
