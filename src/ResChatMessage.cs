/// <summary>
/// A chat line a player sent.
/// </summary>
public class ResChatMessage : Message
{
    public string PlayerName { get; set; }
    public string Content { get; set; }
}
