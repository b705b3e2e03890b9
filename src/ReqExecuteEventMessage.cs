/// <summary>
/// Asks the server to carry out the event of an explore level.
/// </summary>
public class ReqExecuteEventMessage : Message
{
    public int LevelId { get; set; }
}
