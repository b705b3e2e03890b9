/// <summary>
/// The pet data of ResPetInfoMessage.
/// </summary>
public class PetDataBean
{
    public int PetLevel { get; set; }
    public int PetExp { get; set; }
    public int DailyAllSatiety { get; set; }
    public int FreeDailySatiety { get; set; }
    public int PayDailySatiety { get; set; }
    public int PetOldLevel { get; set; }
}
