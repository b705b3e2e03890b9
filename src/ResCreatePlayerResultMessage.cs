/// <summary>
/// Reply to ReqCreatePlayerMessage.
/// </summary>
public class ResCreatePlayerResultMessage : Message
{
    /// <summary>
    /// A CreatePlayerResult; 0 is success.
    /// </summary>
    public int ErrId { get; set; }
}
