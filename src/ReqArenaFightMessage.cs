/// <summary>
/// Starts an arena fight against the opponent; answered with ResArenaFightMessage.
/// </summary>
public class ReqArenaFightMessage : Message
{
    public long OpponentId { get; set; }
}
