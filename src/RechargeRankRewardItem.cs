using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One prize row of the recharge ranking: the place, its reward icons and the player holding it.
/// </summary>
public class RechargeRankRewardItem : MonoBehaviour
{
    public UILabel rankLabel;
    public UILabel playerLabel;
    public UIGrid grid;
    public ItemIconInfo templateItem;

    private List<ItemIconInfo> _itemIconList = new List<ItemIconInfo>();

    private void Awake()
    {
        if (rankLabel == null || playerLabel == null || grid == null || templateItem == null)
        {
            if (Global.DEBUG)
            {
                Debug.LogError("RechargeRankRewardItem bind error");
            }
            return;
        }

        templateItem.gameObject.SetActive(false);
    }

    public void InitValue(RankingReward reward)
    {
        rankLabel.text = reward.Rank.ToString();

        List<RewardItem> rewardList = reward.RewardList;
        int iconCreatedLength = _itemIconList.Count;
        for (int i = 0; i < rewardList.Count; i++)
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
            iconInfo.SetItem(rewardList[i].itemId, rewardList[i].itemCount);
        }

        for (int i = rewardList.Count; i < iconCreatedLength; i++)
        {
            _itemIconList[i].gameObject.SetActive(false);
        }
        grid.Reposition();
    }

    public void SetRewardPlayer(string playerName)
    {
        playerLabel.text = playerName;
    }
}
