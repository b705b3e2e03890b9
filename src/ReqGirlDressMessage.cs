/// <summary>
/// Dresses the girl in one of her dresses.
/// </summary>
public class ReqGirlDressMessage : Message
{
    public int GirlId { get; set; }
    public int NowDress { get; set; }
}
