/*
 * Builds the reward list for one purchasable commodity from its base info and purchase count.
 * Whenever the purchase count or the reward ratio changes, the list is rebuilt. Base rewards are
 * multiplied, and the first-purchase multiple applies only while the privilege holds. Extra
 * rewards are added unmultiplied. Entries with the same item id are merged, and the list is sorted
 * by item id.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 普通的商品信息
/// </summary>
public class NormalCommodity
{
    #region 成员变量

    private int _commodityId;

    /// <summary>
    /// 商品的功能类型
    /// </summary>
    private RechargeBaseInfo _commodityBaseInfo;

    /// <summary>
    /// Starts at -1 so that the first assignment through PurchasedTimes always counts as a change
    /// and builds the reward list. If the constructor is also passed -1, the setter returns early
    /// and the list stays empty until BaseRewardRatio changes.
    /// </summary>
    private int _purchasedTimes = -1;

    private float _baseRewardRatio = 1.0f;

    private List<RewardItem> _rewardItemList = new List<RewardItem>();

    #endregion

    /// <summary>
    /// 构造
    /// </summary>
    public NormalCommodity(RechargeBaseInfo commodityInfo, int purchasedTimes)
    {
        _commodityId = commodityInfo.CommodityId;

        _commodityBaseInfo = commodityInfo;

        // Assigned through the property, not the field, so the reward list is built during
        // construction.
        PurchasedTimes = purchasedTimes;
    }

    /// <summary>
    /// 商品信息
    /// </summary>
    public RechargeBaseInfo CommodityBaseInfo
    {
        get { return _commodityBaseInfo; }
    }

    /// <summary>
    /// 已购次数
    /// </summary>
    public int PurchasedTimes
    {
        get { return _purchasedTimes; }
        set
        {
            if (_purchasedTimes == value)
                return;
            _purchasedTimes = value;
            UpdateRewardItemList();
        }
    }

    /// <summary>
    /// 是否为特权
    /// </summary>
    public bool IsPrivileged
    {
        // Privilege holds only before the first purchase and only when the base info has a
        // positive privilege type.
        get { return _purchasedTimes == 0 && _commodityBaseInfo.PrivilegeType > 0; }
    }

    /// <summary>
    /// 商品ID
    /// </summary>
    public int CommodityID
    {
        get { return _commodityId; }
    }

    /// <summary>
    /// 过期
    /// </summary>
    public bool IsExpiry
    {
        get
        {
            // A Count of 0 means no purchase limit, so the commodity never expires. Otherwise it
            // expires once purchases reach Count; for example, 3 purchases with Count 3 expires.
            if (_commodityBaseInfo.Count == 0)
                return false;
            return _purchasedTimes >= _commodityBaseInfo.Count;
        }
    }

    /// <summary>
    /// 奖励的倍数
    /// </summary>
    public float BaseRewardRatio
    {
        get { return _baseRewardRatio; }
        set
        {
            if (_baseRewardRatio == value)
                return;
            _baseRewardRatio = value;
            UpdateRewardItemList();
        }
    }

    private void UpdateRewardItemList()
    {
        // The list is cleared and merged first and then sorted, so the order always reflects the
        // rebuilt contents.
        MergeReward();
        _rewardItemList.Sort(SortItem);
    }

    /// <summary>
    /// 合并奖励中物品ID相同的物品
    /// </summary>
    private void MergeReward()
    {
        _rewardItemList.Clear();

        // The first-purchase multiple is used only while IsPrivileged is true; otherwise it is 1.
        int firstMultiple = IsPrivileged ? _commodityBaseInfo.FirstMultiple : 1;

        List<ItemInfo> baseRewards = _commodityBaseInfo.GetBaseReward();
        for (int i = 0; i < baseRewards.Count; i++)
        {
            // 普通奖励有可能乘倍
            ItemInfo pair = baseRewards[i];
            // For example, an item count of 10 with a first multiple of 2 and a ratio of 1.5 gives
            // RoundToInt(30) = 30.
            int count = Mathf.RoundToInt(pair.ItemCount * firstMultiple * _baseRewardRatio);
            UpdateRewardItem(pair.ItemId, count);
        }

        List<ItemInfo> extraRewards = _commodityBaseInfo.GetExtraReward();
        for (int i = 0; i < extraRewards.Count; i++)
        {
            // 额外奖励无法乘倍
            ItemInfo pair = extraRewards[i];
            UpdateRewardItem(pair.ItemId, pair.ItemCount);
        }
    }

    /// <summary>
    /// 更新奖励物品列表
    /// </summary>
    private void UpdateRewardItem(int itemId, int count)
    {
        // A linear search by item id: a match adds to the existing count, and a miss appends a new
        // entry.
        for (int i = 0; i < _rewardItemList.Count; i++)
        {
            RewardItem rewardItem = _rewardItemList[i];
            if (rewardItem.itemId == itemId)
            {
                rewardItem.itemCount = rewardItem.itemCount + count;
                _rewardItemList[i] = rewardItem;
                return;
            }
        }
        RewardItem item = new RewardItem();
        item.itemId = itemId;
        item.itemCount = count;
        _rewardItemList.Add(item);
    }

    /// <summary>
    /// 排序奖励物品
    /// </summary>
    private static int SortItem(RewardItem a, RewardItem b)
    {
        // Ascending by item id. Merging leaves item ids unique, so equal ids do not reach this
        // comparison from MergeReward.
        return a.itemId < b.itemId ? -1 : 1;
    }

    /// <summary>
    /// 获取奖励列表
    /// </summary>
    public List<RewardItem> GetRewardItemList()
    {
        // Returns the internal list itself, so callers see later rebuilds and any change they make
        // alters this commodity's list.
        return _rewardItemList;
    }
}
