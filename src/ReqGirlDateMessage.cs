/// <summary>
/// Dates the girl.
/// </summary>
public class ReqGirlDateMessage : Message
{
    public int GirlId { get; set; }
}
