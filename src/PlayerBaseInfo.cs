/// <summary>
/// 玩家基础信息(服务器数据)
/// </summary>
public class PlayerBaseInfo
{
    public int ServerId { get; set; }
    public long AccountId { get; set; }
    public long PlayerId { get; set; }
    public string PlayerName { get; set; } = string.Empty;
    public int PlayerLevel { get; set; }
    public int Exp { get; set; }
    public int VipLevel { get; set; }
    /// <summary>
    /// 累计充值
    /// </summary>
    public int Charge { get; set; }
    /// <summary>
    /// 金币
    /// </summary>
    public int Gold { get; set; }
    /// <summary>
    /// 元宝
    /// </summary>
    public int Soul { get; set; }
    /// <summary>
    /// 体力
    /// </summary>
    public int Health { get; set; }
    /// <summary>
    /// 万象积分
    /// </summary>
    public int MillionScore { get; set; }
    public int ArenaPoint { get; set; }
    public int Contribution { get; set; }
    public int TrialPoint { get; set; }
    public int RankPoint { get; set; }
    public int WorldBossPoint { get; set; }
    /// <summary>
    /// 当前角色id
    /// </summary>
    public int CurCharacterId { get; set; }
}
