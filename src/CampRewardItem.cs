using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The items of an event entry's reward, one icon each; with isNeed, its cost, each icon showing
/// the count held against the count needed. Icons beyond the list are hidden.
/// </summary>
public class CampRewardItem : MonoBehaviour
{
    public ItemIconInfo[] itemIcons;

    public void Init(List<CampBaseReward> rewardList, bool isNeed = false)
    {
        ItemManager itemMgr = Singleton<GameManager>.Instance.ItemMgr;
        for (int i = 0; i < itemIcons.Length; i++)
        {
            bool isShow = i < rewardList.Count;
            itemIcons[i].gameObject.SetActive(isShow);
            if (!isShow)
            {
                continue;
            }
            ItemInfo itemInfo = rewardList[i].ItemInfo;
            if (isNeed)
            {
                itemIcons[i].SetItem(itemInfo.ItemId, itemMgr.GetItemCount(itemInfo.ItemId), itemInfo.ItemCount);
            }
            else
            {
                itemIcons[i].SetItem(itemInfo.ItemId, itemInfo.ItemCount);
            }
        }
    }
}
