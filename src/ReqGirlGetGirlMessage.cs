/// <summary>
/// Meets the girl.
/// </summary>
public class ReqGirlGetGirlMessage : Message
{
    public int GirlId { get; set; }
}
