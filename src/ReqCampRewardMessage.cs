/// <summary>
/// Claims the reward (or makes the exchange) of a CampMgr event entry.
/// </summary>
public class ReqCampRewardMessage : Message
{
    public int Id { get; set; }

    public int MainGroup { get; set; }

    public int SubGroup { get; set; }
}
