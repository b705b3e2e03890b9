/// <summary>
/// Dates every girl that can be dated, at once.
/// </summary>
public class ReqFastDateGirlMessage : Message
{
}
