/*
 * Fills a grid with one icon per drawn reward. Awake checks the serialized bindings, hides the
 * template icon and hooks the close button. UpdateReward then hands the template, the grid and the
 * entry count to an ItemIconList, whose callback sets each icon from the entry at the same index.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the items of the last draw, one pooled icon each.
/// </summary>
public class LotteryRewardPanel : MonoBehaviour
{
    public UIGrid grid;
    public ItemIconInfo templateItem;
    public UIButton btnClose;

    private OpenClosePanel _openClosePanel;
    private ItemIconList _itemIconList = new ItemIconList();

    private void Awake()
    {
        // If any binding is missing, Awake returns at this point, so the close button is never
        // hooked and _openClosePanel stays null.
        if (grid == null || templateItem == null || btnClose == null)
        {
            if (Global.DEBUG)
            {
                Debug.LogError("LotteryRewardPanel bind error");
            }
            return;
        }

        _openClosePanel = GetComponent<OpenClosePanel>();
        // Hides the template so it does not show as an extra entry; ItemIconList.Show receives it
        // along with the grid.
        templateItem.gameObject.SetActive(false);
        EventDelegate.Add(btnClose.onClick, OnClose);
    }

    public void UpdateReward(List<LotteryRewardItem> rewardItems)
    {
        // The callback gets each icon with its index i, which picks rewardItems[i], so the icon
        // count and the list length always match.
        _itemIconList.Show(templateItem, grid, rewardItems.Count, (iconInfo, i) => iconInfo.SetItem(rewardItems[i].ItemId, rewardItems[i].ItemCount));
    }

    private void OnClose()
    {
        _openClosePanel.Close(false);
    }
}
