using System.Collections.Generic;

/// <summary>
/// 背包: the player's item counts, kept from the server's item messages.
/// </summary>
public class ItemManager : GameSystem
{
    /// <summary>
    /// Raised for every item whose count changed, with the count it had before.
    /// </summary>
    public event Callback<ItemInfo, int> OnItemInfoChangedEvent;

    private Dictionary<int, ItemInfo> _itemDic = new Dictionary<int, ItemInfo>();

    public override void Init()
    {
        Singleton<UnityNetWork>.Instance.Protocol.OnResItemInfoMessage += ResItemInfo;
    }

    public override void Destroy()
    {
        UnityNetWork net = Singleton<UnityNetWork>.Instance;
        if (net != null)
        {
            net.Protocol.OnResItemInfoMessage -= ResItemInfo;
        }
    }

    public override void OnLogout()
    {
        _itemDic.Clear();
    }

    /// <summary>
    /// Null when the player has never had the item.
    /// </summary>
    public ItemInfo GetItemInfo(int itemId)
    {
        ItemInfo info = null;
        _itemDic.TryGetValue(itemId, out info);
        return info;
    }

    public int GetItemCount(int itemId)
    {
        ItemInfo info = GetItemInfo(itemId);
        return info != null ? info.ItemCount : 0;
    }

    /// <summary>
    /// The description text, with {0} standing for the count of the item the player has.
    /// </summary>
    public static string GetItemDescription(int itemId, int descId)
    {
        string desc = LanUtil.GetLanStr(descId);
        if (string.IsNullOrEmpty(desc))
        {
            return string.Empty;
        }
        return desc.Replace("{0}", ItemUtil.GetItemCount(itemId).ToString());
    }

    private void ResItemInfo(Message msg)
    {
        ResItemInfoMessage res = msg as ResItemInfoMessage;
        List<ItemInfo> itemList = res.GetItemList();
        if (itemList == null)
        {
            return;
        }
        for (int i = 0; i < itemList.Count; i++)
        {
            ItemInfo newInfo = itemList[i];
            ItemInfo info = GetItemInfo(newInfo.ItemId);
            int oldCount = 0;
            if (info == null)
            {
                info = new ItemInfo();
                info.ItemId = newInfo.ItemId;
                _itemDic.Add(info.ItemId, info);
            }
            else
            {
                oldCount = info.ItemCount;
            }
            if (oldCount == newInfo.ItemCount)
            {
                continue;
            }
            info.ItemCount = newInfo.ItemCount;
            if (OnItemInfoChangedEvent != null)
            {
                OnItemInfoChangedEvent(info, oldCount);
            }
        }
    }
}
