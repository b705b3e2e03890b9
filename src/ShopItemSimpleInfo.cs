/*
 * Shows a shop item's localized name and icon. UpdateShopItemInfo looks the id up in the item
 * config and fills both from it.
 */
using UnityEngine;

public class ShopItemSimpleInfo : MonoBehaviour
{
    /// <summary>
    /// 物品名字
    /// </summary>
    public UILabel itemNameLabel;

    /// <summary>
    /// 物品图标
    /// </summary>
    public ItemIconInfo itemIcon;

    private void Awake()
    {
        if (itemNameLabel == null || itemIcon == null)
        {
            if (Global.DEBUG)
            {
                UnityEngine.Debug.LogWarning("ShopItemSimpleInfo bind error");
            }

            return;
        }
    }
    
    /// <summary>
    /// 根据物品Id更新物品信息
    /// </summary>
    /// <param name="itemId"></param>
    public void UpdateShopItemInfo(int itemId)
    {
        ItemConfig config = Singleton<ConfigManager>.Instance.Item.GetConfigById(itemId);
        // When the id has no config, the label and icon keep whatever they showed before.
        if (config == null)
        {
            return;
        }

        itemNameLabel.text = LanUtil.GetLanStr(config.ItemName);
        itemIcon.SetItemEx(itemId);

    }
}
