/// <summary>
/// 货币类型
/// </summary>
public enum CurrencyType
{
    /// <summary>
    /// None is 0, the default value of any unset CurrencyType.
    /// </summary>
    None,
    Gold,
    Soul,
    ArenaPoint,
    GangContributePoint,
    SoulTrialPoint,
    RankPoint,
    WorldBossPoint,
}
