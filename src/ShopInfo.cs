/*
 * Holds one shop's state: its type, items, discount, level, refresh flags and a refresh countdown.
 * InitRefreshCD stores both the remaining time and an absolute deadline taken from
 * TimeManager.SystemTime. UpdateRefreshCD then recomputes the remaining time from that deadline,
 * so a call can be skipped without the countdown drifting.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopInfo
{
    private ShopType _type;
    public ShopType Type
    {
        get
        {
            return _type;
        }
        set
        {
            _type = value;
        }
    }

    private List<ShopItemInfo> _itemList;
    public List<ShopItemInfo> ItemList
    {
        get
        {
            return _itemList;
        }
        set
        {
            _itemList = value;
        }
    }

    private float _refreshCD;
    public float RefreshCD
    {
        get
        {
            return _refreshCD;
        }
    }

    private float _refreshTime;
    public void InitRefreshCD(int refreshCD)
    {
        if (refreshCD < 0)
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning(string.Format("{0} shop Refresh CD error: {1}", _type, refreshCD));
            }
            // A negative countdown is treated as already expired.
            refreshCD = 0;
        }

        _refreshCD = refreshCD;
        // For example, a countdown of 60 at system time 1000 sets the deadline to 1060.
        _refreshTime = refreshCD + Singleton<TimeManager>.Instance.SystemTime;
    }

    public void UpdateRefreshCD()
    {
        // Once the countdown reaches 0 it stays there until InitRefreshCD is called again.
        if (_refreshCD > 0)
        {
            _refreshCD = Mathf.Max(0, _refreshTime - Singleton<TimeManager>.Instance.SystemTime);
        }
    }

    private int _discountNum;
    public int DiscountNum
    {
        get
        {
            return _discountNum;
        }
        set
        {
            _discountNum = value;
        }
    }

    private int _level;
    public int Level
    {
        get
        {
            return _level;
        }
        set
        {
            _level = value;
        }
    }

    private bool _isFreeRefresh;
    public bool IsFreeRefresh
    {
        get
        {
            return _isFreeRefresh;
        }
        set
        {
            _isFreeRefresh = value;
        }
    }

    private bool _isEnableSoulRefresh;
    public bool IsEnableSoulRefresh
    {
        get
        {
            return _isEnableSoulRefresh;
        }
        set
        {
            _isEnableSoulRefresh = value;
        }
    }

    /// <summary>
    /// Matches on each item's own Index value, not on list position. ItemList must be set first,
    /// and null is returned when nothing matches.
    /// </summary>
    public ShopItemInfo GetItemByIndex(int index)
    {
        for (int i = 0; i < _itemList.Count; i++)
        {
            ShopItemInfo item = _itemList[i];
            if (item.Index == index)
            {
                return item;
            }
        }

        if (Global.DEBUG)
        {
            Debug.LogWarning(string.Format("Invalid item index: {0}", index));
        }

        return null;
    }
}
