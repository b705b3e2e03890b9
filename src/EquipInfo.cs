/// <summary>
/// 装备信息(服务器数据)
/// </summary>
public class EquipInfo
{
    /// <summary>
    /// EquipmentPanel derives breach config ids from this as EquipmentId * 100 + n.
    /// </summary>
    public int EquipmentId { get; set; }
    public int Level { get; set; }
    public int Stage { get; set; }
    public int GrowthLevel { get; set; }
}
