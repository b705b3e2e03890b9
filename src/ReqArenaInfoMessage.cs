/// <summary>
/// Sent on entering the arena; answered with ResArenaInfoMessage and ResArenaOpponentListMessage.
/// </summary>
public class ReqArenaInfoMessage : Message
{
}
