/// <summary>
/// 属性类型: the values of CharacterAttributes' TYPE_* constants; from 100 up the percent bonuses.
/// </summary>
public enum AttributeType
{
    None = 0,
    Hp = 1,
    Sta = 2,
    Atk = 3,
    Def = 4,
    Crit = 5,
    Mp = 6,
    HpPct = 101,
    StaPct = 102,
    AtkPct = 103,
    DefPct = 104,
}
