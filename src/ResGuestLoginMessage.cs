/// <summary>
/// Reply to ReqGuestLoginMessage.
/// </summary>
public class ResGuestLoginMessage : Message
{
}
