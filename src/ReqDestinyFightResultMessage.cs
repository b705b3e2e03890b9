/// <summary>
/// The end of a destiny fight: a win gives the fight's rewards; answered with ResDestinyInfoMessage.
/// </summary>
public class ReqDestinyFightResultMessage : Message
{
    public int FightId { get; set; }
    public bool IsWin { get; set; }
}
