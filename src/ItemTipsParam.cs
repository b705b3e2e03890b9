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
        // A ticket's buy tips sell it through the exchange (soul) path.
        this.systemType = systemType == SystemType.None && System.Enum.IsDefined(typeof(TicketType), itemId) ? SystemType.Exchange : systemType;
    }
}
