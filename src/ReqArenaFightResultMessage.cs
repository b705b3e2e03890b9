/// <summary>
/// The end of an arena fight; answered with ResArenaInfoMessage (a win takes the opponent's
/// rank when it is better) and ResArenaOpponentListMessage.
/// </summary>
public class ReqArenaFightResultMessage : Message
{
    public long OpponentId { get; set; }
    public bool IsWin { get; set; }
}
