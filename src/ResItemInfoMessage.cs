using System.Collections.Generic;

/// <summary>
/// 道具数量(登录时为整个背包, 之后为变化的道具), counts are the new totals.
/// </summary>
public class ResItemInfoMessage : Message
{
    public List<ItemInfo> ItemList { get; set; }

    public List<ItemInfo> GetItemList()
    {
        return ItemList;
    }
}
