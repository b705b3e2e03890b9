/// <summary>
/// Signs in today.
/// </summary>
public class ReqSignMessage : Message
{
}
