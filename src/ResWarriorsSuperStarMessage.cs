/// <summary>
/// Wraps one PeerlessSuperStar value, null until a setter assigns it.
/// </summary>
public class ResWarriorsSuperStarMessage : Message
{
    public PeerlessSuperStar SuperStarInfo { get; set; }
}
