/// <summary>
/// Reports a cheat the client detected.
/// </summary>
public class ReqPlayerHackTypeMessage : Message
{
    /// <summary>
    /// A CheatType.
    /// </summary>
    public int Type { get; set; }
}
