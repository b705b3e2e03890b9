/// <summary>
/// Asks for the information of the server logged in to.
/// </summary>
public class ReqServerInfoMessage : Message
{
}
