/// <summary>
/// 玩家属性类型
/// </summary>
public enum PlayerAttributeType
{
    Level,
    Gold,
    /// <summary>
    /// ReChargeSoulPanel redraws only when this attribute changes.
    /// </summary>
    Soul,
    VipLevel,
    ArenaPoint,
    Contribution,
    TrialPoint,
    RankPoint,
    WorldBossPoint,
}
