/// <summary>
/// The server closes the session.
/// </summary>
public class ResCloseGameServerMessage : Message
{
    /// <summary>
    /// A CloseGameServerResult, or 3: exit the client.
    /// </summary>
    public int Type { get; set; }
}
