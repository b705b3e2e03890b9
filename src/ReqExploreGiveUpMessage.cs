/// <summary>
/// Gives up the current explore run.
/// </summary>
public class ReqExploreGiveUpMessage : Message
{
}
