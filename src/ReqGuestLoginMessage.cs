/// <summary>
/// Guest login request.
/// </summary>
public class ReqGuestLoginMessage : Message
{
}
