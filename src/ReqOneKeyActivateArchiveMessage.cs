/// <summary>
/// Activates every archive entry that can be; answered with ResOneKeyActivateArchiveMessage.
/// </summary>
public class ReqOneKeyActivateArchiveMessage : Message
{
}
