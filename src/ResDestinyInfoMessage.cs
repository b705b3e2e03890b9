/// <summary>
/// The player's next destiny fight.
/// </summary>
public class ResDestinyInfoMessage : Message
{
    public int FightId { get; set; }
}
