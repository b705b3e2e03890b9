/// <summary>
/// Reply to ReqServerInfoMessage.
/// </summary>
public class ResServerInfoMessage : Message
{
    public long ServerOpenTime { get; set; }
}
