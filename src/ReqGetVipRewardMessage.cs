/// <summary>
/// Claims the gift of a VIP level.
/// </summary>
public class ReqGetVipRewardMessage : Message
{
    public int VipLevel { get; set; }
}
