/// <summary>
/// Asks for the arena defence log; answered with ResArenaDefendLogMessage.
/// </summary>
public class ReqArenaDefendLogMessage : Message
{
}
