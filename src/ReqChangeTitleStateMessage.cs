/// <summary>
/// Carries only the TitleId whose state is to change.
/// </summary>
public class ReqChangeTitleStateMessage : Message
{
    public int TitleId { get; set; }
}
