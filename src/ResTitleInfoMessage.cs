/// <summary>
/// Wraps a single TitleInfo, which stays null until a setter assigns it.
/// </summary>
public class ResTitleInfoMessage : Message
{
    public TitleInfo TitleInfo { get; set; }
}
