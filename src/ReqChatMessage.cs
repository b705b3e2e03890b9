/// <summary>
/// Sends a chat line to the server's players.
/// </summary>
public class ReqChatMessage : Message
{
    public string Content { get; set; }
}
