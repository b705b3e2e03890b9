/// <summary>
/// Starts a try of the gang activity; answered with ResStartGangActivityMessage.
/// </summary>
public class ReqStartGangActivityMessage : Message
{
    public int ActivityId { get; set; }
}
