/// <summary>
/// Skips the current explore level; answered by ResSkipUpLevelMessage.
/// </summary>
public class ReqSkipUpLevelMessage : Message
{
    public int CurLevelId { get; set; }
}
