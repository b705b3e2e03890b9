/// <summary>
/// Claims the reward (or makes the exchange) of a CampSpecialMgr event entry.
/// </summary>
public class ReqCampExchangeMessage : Message
{
    public int Id { get; set; }
}
