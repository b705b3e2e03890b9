/// <summary>
/// 公会申请者信息
/// </summary>
public class GangApplyerInfo
{
    public long PlayerId { get; set; }
    public string Name { get; set; }
    public int Level { get; set; }
    public int VipLevel { get; set; }
    public int FightPower { get; set; }
    /// <summary>
    /// 离线时间, -1 while the player is online.
    /// </summary>
    public long OfflineTime { get; set; }
}
