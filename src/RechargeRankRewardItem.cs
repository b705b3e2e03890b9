/*
 * Fills one ranking prize row. Awake checks the four inspector bindings and hides the template
 * icon. InitValue then writes the rank and lays out one icon per reward through ItemIconList.
 * SetRewardPlayer fills the holder's name separately, so it can be called after InitValue or not
 * at all.
 */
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

    private ItemIconList _itemIconList = new ItemIconList();

    private void Awake()
    {
        // If any binding is missing, Awake returns before hiding the template and logs only in
        // debug builds.
        if (rankLabel == null || playerLabel == null || grid == null || templateItem == null)
        {
            if (Global.DEBUG)
            {
                Debug.LogError("RechargeRankRewardItem bind error");
            }
            return;
        }

        // Hidden so the template itself does not show as a reward; ItemIconList.Show takes it as
        // the template to lay out from.
        templateItem.gameObject.SetActive(false);
    }

    public void InitValue(RankingReward reward)
    {
        rankLabel.text = reward.Rank.ToString();

        List<RewardItem> rewardList = reward.RewardList;
        // Show is given the reward count, and the callback sets icon i from rewardList[i]; with 3
        // rewards, icons 0 to 2 get the matching ids and counts.
        _itemIconList.Show(templateItem, grid, rewardList.Count, (iconInfo, i) => iconInfo.SetItem(rewardList[i].itemId, rewardList[i].itemCount));
    }

    public void SetRewardPlayer(string playerName)
    {
        playerLabel.text = playerName;
    }
}
