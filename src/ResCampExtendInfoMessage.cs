/// <summary>
/// One changed or added entry of a CampSpecialMgr event.
/// </summary>
public class ResCampExtendInfoMessage : Message
{
    public CampVoExtend CampVo { get; set; }
}
