/*
 * Shows one reward item: UpdateItem sets the icon and count, then the localized item name looked
 * up by id. Awake only logs missing bindings.
 */
using UnityEngine;

public class newContinueChargeDayItemIcon : MonoBehaviour
{
    public ItemIconInfo item;
    public UILabel itemName;

    void Awake()
    {
        if (item == null || itemName == null)
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning("newContinueChargeDayItemIcon bind error");
            }
            return;
        }
    }

    public void UpdateItem(ItemInfo gift)
    {
        item.SetItem(gift.ItemId, gift.ItemCount);
        ItemConfig config= Singleton<ConfigManager>.Instance.Item.GetConfigById(gift.ItemId);
        itemName.text = LanUtil.GetLanStr(config.ItemName);
    }
}
