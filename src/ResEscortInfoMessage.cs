using System.Collections.Generic;
using SPacket;

/// <summary>
/// The player's escort and the carts on the road.
/// </summary>
public class ResEscortInfoMessage : Message
{
    public EscortDetailInfo Detail { get; set; }
    public List<EscortPlayerInfo> Players { get; set; }
}
