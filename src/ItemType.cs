/// <summary>
/// 道具类型(道具配置的ItemType)
/// </summary>
public enum ItemType
{
    /// <summary>
    /// Zero is the default for any ItemType field, so an unset value reads as None.
    /// </summary>
    None = 0,
    SoulPiece = 1,
    StaticBloodUpgrade = 2,
    Dating = 3,
    GirlFashion = 4,
}
