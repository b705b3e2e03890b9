/// <summary>
/// 道具提示面板的打开参数
/// </summary>
public struct ItemTipsParam
{
    public int itemId;
    /// <summary>
    /// 有效期 (or, for a title, its level)
    /// </summary>
    public int validity;
    public SystemType systemType;

    public ItemTipsParam(int itemId, int validity, SystemType systemType = SystemType.None)
    {
        this.itemId = itemId;
        this.validity = validity;
        this.systemType = systemType;
    }
}
