/// <summary>
/// Asks for a new set of opponents; answered with ResArenaOpponentListMessage.
/// </summary>
public class ReqRefreshArenaOpponentMessage : Message
{
}
