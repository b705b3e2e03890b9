/// <summary>
/// 图标配置的系统id
/// </summary>
public enum IconSystemId
{
    Item = 1,
    Shop = 2,
    Achievement = 3,
    Restrain = 4,
}
