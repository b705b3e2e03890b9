/// <summary>
/// 玩家基础信息(服务器数据)
/// </summary>
public class PlayerBaseInfo
{
    private string _playerName = string.Empty;

    public int ServerId { get; set; }
    public long AccountId { get; set; }
    public long PlayerId { get; set; }
    /// <summary>
    /// Empty, not null, until the server sends it, as a protocol string is.
    /// </summary>
    public string PlayerName
    {
        get { return _playerName; }
        set { _playerName = value; }
    }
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
