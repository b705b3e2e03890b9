/// <summary>
/// 装备属性变化类型
/// </summary>
public enum EquipmentAttributeType
{
    LevelUp,
    Breach,
    ExceedGrowth,
}
