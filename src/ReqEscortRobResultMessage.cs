/// <summary>
/// The end of a rob's fight: a win takes the rob reward from the cart.
/// </summary>
public class ReqEscortRobResultMessage : Message
{
    public long PlayerId { get; set; }
    public bool IsWin { get; set; }
}
