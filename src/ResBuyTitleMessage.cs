/// <summary>
/// Carries a Result code, the TitleId it concerns and that title's State.
/// </summary>
public class ResBuyTitleMessage : Message
{
    public int Result { get; set; }

    public int TitleId { get; set; }

    public int State { get; set; }
}
