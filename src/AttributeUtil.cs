/// <summary>
/// 属性工具
/// </summary>
public static class AttributeUtil
{
    public const int PERCENT_TYPE_START = 100;

    public static bool IsPercent(AttributeType type)
    {
        // Strictly above 100: AtkPct (103) counts as percent, Atk (3) doesn't.
        return (int)type > PERCENT_TYPE_START;
    }
}
