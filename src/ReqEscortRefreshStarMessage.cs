/// <summary>
/// Refreshes the escort's stars: one step, or all the way (UpAll 1).
/// </summary>
public class ReqEscortRefreshStarMessage : Message
{
    public int UpAll { get; set; }
}
