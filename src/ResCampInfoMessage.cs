/// <summary>
/// One changed or added entry of a CampMgr event.
/// </summary>
public class ResCampInfoMessage : Message
{
    public CampVo CampVo { get; set; }
}
