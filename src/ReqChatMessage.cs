/// <summary>
/// Sends a chat line to the server's players, or a whisper to one of them.
/// </summary>
public class ReqChatMessage : Message
{
    public string Content { get; set; }
    /// <summary>The player the whisper goes to; empty for the server's players.</summary>
    public string WhisperPlayerName { get; set; }
}
