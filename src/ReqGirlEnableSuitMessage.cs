/// <summary>
/// Gives the girl a new dress from its items.
/// </summary>
public class ReqGirlEnableSuitMessage : Message
{
    public int GirlId { get; set; }
    public int DressId { get; set; }
}
