using SPacket;

/// <summary>
/// A cart that set off (Mode 0) or left the road (Mode 1).
/// </summary>
public class ResEscortPlayerMessage : Message
{
    public int Mode { get; set; }
    public EscortPlayerInfo Player { get; set; }
}
