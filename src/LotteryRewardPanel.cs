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
    private List<ItemIconInfo> _itemIconList = new List<ItemIconInfo>();

    private void Awake()
    {
        if (grid == null || templateItem == null || btnClose == null)
        {
            if (Global.DEBUG)
            {
                Debug.LogError("LotteryRewardPanel bind error");
            }
            return;
        }

        _openClosePanel = GetComponent<OpenClosePanel>();
        templateItem.gameObject.SetActive(false);
        EventDelegate.Add(btnClose.onClick, OnClose);
    }

    public void UpdateReward(List<LotteryRewardItem> rewardItems)
    {
        int iconCreatedLength = _itemIconList.Count;
        for (int i = 0; i < rewardItems.Count; i++)
        {
            ItemIconInfo iconInfo = null;
            if (i < iconCreatedLength)
            {
                iconInfo = _itemIconList[i];
            }
            else
            {
                iconInfo = Instantiate(templateItem);
                Transform iconTransform = iconInfo.transform;
                iconTransform.parent = grid.transform;
                iconTransform.localScale = templateItem.transform.localScale;
                _itemIconList.Add(iconInfo);
            }
            iconInfo.gameObject.SetActive(true);
            iconInfo.SetItem(rewardItems[i].ItemId, rewardItems[i].ItemCount);
        }

        for (int i = rewardItems.Count; i < iconCreatedLength; i++)
        {
            _itemIconList[i].gameObject.SetActive(false);
        }
        grid.Reposition();
    }

    private void OnClose()
    {
        _openClosePanel.Close(false);
    }
}
