/*
 * Keeps the client copy of the shop state the server sends: a catalog of entries by id, and one
 * ShopInfo per shop type. A ShopInfo is created by the first ResShopInfo reply for its type, then
 * updated by later replies and by single-slot changes. Handlers are subscribed in the constructor
 * and removed in Destroy. Init starts the repeating tick, which runs each shop's refresh countdown
 * and sends ReqShopInfo for a shop whose countdown has just reached zero. The Req methods only
 * send messages; results come back through the handlers, which raise the change events. OnLogout
 * drops the cached state but keeps the tick running.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shops: the store catalog, the state of every shop the player opened, the one-second refresh
/// countdown (an elapsed countdown asks the server for the refreshed stock) and refresh rules.
/// </summary>
public class ShopMgr : GameSystem
{
    /// <summary>
    /// One entry per shop type, added the first time a ResShopInfo reply names that type and kept
    /// until logout, so FindShopInfo returns null for any type not yet received.
    /// </summary>
    private Dictionary<ShopType, ShopInfo> _shopInfoDic = new Dictionary<ShopType, ShopInfo>();

    /// <summary>
    /// Catalog entries keyed by their Id, rebuilt whole by each base-info reply.
    /// </summary>
    private Dictionary<int, ShopBaseInfo> _baseInfoDic = new Dictionary<int, ShopBaseInfo>();

    /// <summary>
    /// Set only from the base-info reply and reset to false on logout.
    /// </summary>
    private bool _isOpenFication;


    /// <summary>
    /// Handle of the repeating refresh tick, kept so ClearTimer can cancel it.
    /// </summary>
    private TimerEvent _refreshTimer;

    public event Callback BaseInfoChangedEvent;

    public event Callback<ShopType> OnShopInfoChangedEvent;

    /// <summary>
    /// Raised after OnShopInfoChangedEvent, and only for a shop already held whose discount number
    /// differs from the one in the reply.
    /// </summary>
    public event Callback<ShopType> ShopDiscountChangedEvent;

    /// <summary>
    /// Raised only for a shop already held when the reply's free-refresh or soul-refresh flag
    /// differs from the stored one.
    /// </summary>
    public event Callback<ShopType> OnShopRefreshStateChangedEvent;

    /// <summary>
    /// Carries the shop type and the replacement slot object, after it has been put into the list.
    /// </summary>
    public event Callback<ShopType, ShopItemInfo> OnShopItemChangeEvent;

    /// <summary>
    /// Raised on every tick, even when no shop has a running countdown.
    /// </summary>
    public event Callback OnShopRefreshTimeUpdateEvent;

#pragma warning disable 0067
    /// <summary>
    /// Raised with the Puyuan shop's purchase count when it changes.
    /// </summary>
    public event Callback<int> OnPuyuanShoppingTimesChangeEvent;
#pragma warning restore 0067

    /// <summary>
    /// The handlers are subscribed at construction, so UnityNetWork must already exist when this
    /// manager is built.
    /// </summary>
    public ShopMgr()
    {
        Protocol protocol = Singleton<UnityNetWork>.Instance.Protocol;
        protocol.OnResShopBaseInfoMessage += ResShopBaseInfo;
        protocol.OnResShopInfoMessage += ResShopInfo;
        protocol.OnResShopItemChangeMessage += ResShopItemChange;
    }

    /// <summary>
    /// 商店分类标签是否开启
    /// </summary>
    public bool IsOpenFication
    {
        get
        {
            return _isOpenFication;
        }
    }

    public override void Init()
    {
        ClearTimer();
        // ClearTimer runs first, so a second Init replaces the tick instead of leaving two of them
        // running.
        _refreshTimer = Singleton<TimerEventMgr>.Instance.Add(0f, UpdateRefreshTime, 0, 1f, TimeType.Unscaled);
    }

    /// <summary>
    /// The shop has no level gate: it opens at game start.
    /// </summary>
    public override void OnStart(bool isInit)
    {
        Singleton<GameManager>.Instance.SystemUnLockMgr.UpdateSystemUnlockState(SystemType.Shop, true, 0);
    }

    public override void OnLogout()
    {
        // The timer keeps ticking after logout, but with no shops cached it only raises the
        // time-update event.
        _shopInfoDic.Clear();
        _baseInfoDic.Clear();
        _isOpenFication = false;
    }

    public override void Destroy()
    {
        UnityNetWork instance = Singleton<UnityNetWork>.Instance;
        // The network singleton's getter returns null once it has been destroyed at shutdown, and
        // then there is nothing to unsubscribe from.
        if (instance != null)
        {
            Protocol protocol = instance.Protocol;
            protocol.OnResShopBaseInfoMessage -= ResShopBaseInfo;
            protocol.OnResShopInfoMessage -= ResShopInfo;
            protocol.OnResShopItemChangeMessage -= ResShopItemChange;
        }
        ClearTimer();
    }

    private void ClearTimer()
    {
        if (_refreshTimer != null)
        {
            _refreshTimer.Cancel();
            // Set to null so that a second ClearTimer call does nothing.
            _refreshTimer = null;
        }
    }

    /// <summary>
    /// Null while the shop has not been received.
    /// </summary>
    public ShopInfo FindShopInfo(ShopType type)
    {
        ShopInfo shopInfo = null;
        _shopInfoDic.TryGetValue(type, out shopInfo);
        return shopInfo;
    }

    public ShopInfo GetShopInfo(ShopType type)
    {
        ShopInfo shopInfo = FindShopInfo(type);
        // The warning is logged only in debug builds, and null is returned either way, so callers
        // must check the result.
        if (shopInfo == null && Global.DEBUG)
        {
            Debug.LogWarning(string.Format("Can't find shop info: {0}", type));
        }
        return shopInfo;
    }

    public ShopBaseInfo FindShopBaseInfo(int shopItemId)
    {
        ShopBaseInfo baseInfo = null;
        _baseInfoDic.TryGetValue(shopItemId, out baseInfo);
        return baseInfo;
    }

    public void ClearPuyuanShopInfoChangedFlag()
    {
    }

    public void ReqShopInfo(ShopType type)
    {
        // The answer arrives later through ResShopInfo, which creates or updates the ShopInfo.
        ReqShopInfoMessage msg = new ReqShopInfoMessage();
        msg.ShopType = (int)type;
        Singleton<UnityNetWork>.Instance.SendMessage(msg, false);
    }

    public void ReqRefreshShop(ShopType type)
    {
        // Whether a refresh is allowed is not checked here; callers can ask CanForceRefreshShop
        // first.
        ReqRefreshShopMessage msg = new ReqRefreshShopMessage();
        msg.ShopType = (int)type;
        Singleton<UnityNetWork>.Instance.SendMessage(msg, false);
    }

    /// <summary>
    /// Buys the slot of the shop; the server answers with the slot sold out.
    /// </summary>
    public void ReqBuyShopItem(ShopType type, int index)
    {
        // The slot is named by its Index, the same field ResShopItemChange matches slots by.
        ReqBuyShopItemMessage msg = new ReqBuyShopItemMessage();
        msg.ShopType = (int)type;
        msg.Index = index;
        Singleton<UnityNetWork>.Instance.SendMessage(msg, false);
    }

    public static int GetRefreshShopItemId(ShopType type)
    {
        // Reads RefreshItemId straight off the store-type config whose id is the shop type's
        // integer value.
        return Singleton<ConfigManager>.Instance.StoreTypeConfig.GetConfigById((int)type).RefreshItemId;
    }

    /// <summary>
    /// The refresh item the player holds, or null when none.
    /// </summary>
    public static ItemInfo GetRefreshShopItem(ShopType type)
    {
        return Singleton<GameManager>.Instance.ItemMgr.GetItemInfo(GetRefreshShopItemId(type));
    }

    public static int GetRefreshShopSoulNum(ShopType type)
    {
        return Singleton<ConfigManager>.Instance.StoreTypeConfig.GetConfigById((int)type).RefreshSoul;
    }

    public static int GetSellOutNoticeText(ShopType type)
    {
        return Singleton<ConfigManager>.Instance.StoreTypeConfig.GetConfigById((int)type).SellOutText;
    }

    /// <summary>
    /// Item: a refresh item is held. Soul: the soul for a refresh is there. None: either will do.
    /// </summary>
    public bool CanForceRefreshShop(ShopType type, RefreshShopType refreshType)
    {
        GameManager instance = Singleton<GameManager>.Instance;
        // Both checks run whatever the refresh type. Example: a player holding 1 refresh item with
        // Soul 50, against a RefreshSoul of 100, gets hasItem true and hasSoul false, so Item and
        // any other type return true and Soul returns false.
        bool hasItem = instance.ItemMgr.GetItemCount(GetRefreshShopItemId(type)) > 0;
        // A Soul value exactly equal to the cost is enough.
        bool hasSoul = instance.MainPlayer.PlayerInfo.Soul >= GetRefreshShopSoulNum(type);
        if (refreshType == RefreshShopType.Item)
        {
            return hasItem;
        }
        if (refreshType == RefreshShopType.Soul)
        {
            return hasSoul;
        }
        // Any type other than Item or Soul accepts either resource.
        return hasItem || hasSoul;
    }

    public CheckBuyResult CanBuyItem(ShopType type, int index)
    {
        // Only the local copy is checked. A missing shop or slot gives NotExist and a sold-out
        // slot gives SellOut; price and currency are not looked at.
        ShopInfo shopInfo = FindShopInfo(type);
        if (shopInfo == null)
        {
            return CheckBuyResult.NotExist;
        }
        ShopItemInfo item = shopInfo.GetItemByIndex(index);
        if (item == null)
        {
            return CheckBuyResult.NotExist;
        }
        if (item.IsSellOut)
        {
            return CheckBuyResult.SellOut;
        }
        return CheckBuyResult.Success;
    }

    private void UpdateRefreshTime()
    {
        List<ShopInfo> refreshedList = null;
        foreach (ShopInfo shopInfo in _shopInfoDic.Values)
        {
            // A shop whose countdown is already at or below zero is skipped, so it is requested
            // only on the tick where it reaches zero, not on every later tick before a new reply
            // resets it.
            if (shopInfo.RefreshCD <= 0)
            {
                continue;
            }
            shopInfo.UpdateRefreshCD();
            // The stock changes when the countdown runs out, so it is asked for again.
            if (shopInfo.RefreshCD <= 0)
            {
                // The list is created only when some shop has elapsed, so a quiet tick allocates
                // nothing.
                if (refreshedList == null)
                {
                    refreshedList = new List<ShopInfo>();
                }
                refreshedList.Add(shopInfo);
            }
        }
        if (refreshedList != null)
        {
            // Requests are sent once the enumeration has ended. Example: a shop with RefreshCD 3
            // before a tick and 0 after it is requested once; on later ticks its 0 makes the loop
            // skip it until ResShopInfo calls InitRefreshCD with the new countdown.
            for (int i = 0; i < refreshedList.Count; i++)
            {
                ReqShopInfo(refreshedList[i].Type);
            }
        }
        if (OnShopRefreshTimeUpdateEvent != null)
        {
            OnShopRefreshTimeUpdateEvent();
        }
    }

    private void ResShopBaseInfo(Message msg)
    {
        ResShopBaseInfoMessage resShopBaseInfoMessage = msg as ResShopBaseInfoMessage;
        // The catalog is replaced, not merged: ids missing from the reply disappear, and for a
        // duplicate id the last entry wins because the indexer overwrites.
        _baseInfoDic.Clear();
        List<ShopBaseInfo> baseInfoList = resShopBaseInfoMessage.BaseInfoList;
        for (int i = 0; i < baseInfoList.Count; i++)
        {
            _baseInfoDic[baseInfoList[i].Id] = baseInfoList[i];
        }
        _isOpenFication = resShopBaseInfoMessage.IsOpenFication;
        if (BaseInfoChangedEvent != null)
        {
            BaseInfoChangedEvent();
        }
    }

    private void ResShopInfo(Message msg)
    {
        ResShopInfoMessage resShopInfoMessage = msg as ResShopInfoMessage;
        ShopType type = (ShopType)resShopInfoMessage.ShopType;
        ShopInfo shopInfo = FindShopInfo(type);
        // The first reply for a type creates and stores the ShopInfo before its fields are filled.
        bool isNew = shopInfo == null;
        if (isNew)
        {
            shopInfo = new ShopInfo();
            shopInfo.Type = type;
            _shopInfoDic.Add(type, shopInfo);
        }
        // Both flags compare the stored values with the reply before the assignments below
        // overwrite them. For a new shop both flags are false, so only OnShopInfoChangedEvent
        // fires.
        bool discountChanged = !isNew && shopInfo.DiscountNum != resShopInfoMessage.DiscountNum;
        bool refreshStateChanged = !isNew && (shopInfo.IsFreeRefresh != resShopInfoMessage.IsFreeRefresh || shopInfo.IsEnableSoulRefresh != resShopInfoMessage.IsEnableSoulRefresh);
        shopInfo.ItemList = resShopInfoMessage.ItemList;
        shopInfo.InitRefreshCD(resShopInfoMessage.RefreshCD);
        shopInfo.DiscountNum = resShopInfoMessage.DiscountNum;
        shopInfo.Level = resShopInfoMessage.Level;
        shopInfo.IsFreeRefresh = resShopInfoMessage.IsFreeRefresh;
        shopInfo.IsEnableSoulRefresh = resShopInfoMessage.IsEnableSoulRefresh;
        // The events fire only after every field is set: the general change first, then the
        // discount, then the refresh state.
        if (OnShopInfoChangedEvent != null)
        {
            OnShopInfoChangedEvent(type);
        }
        if (discountChanged && ShopDiscountChangedEvent != null)
        {
            ShopDiscountChangedEvent(type);
        }
        if (refreshStateChanged && OnShopRefreshStateChangedEvent != null)
        {
            OnShopRefreshStateChangedEvent(type);
        }
    }

    /// <summary>
    /// Replaces the slot with the same Index; a slot of a shop not received yet is dropped.
    /// </summary>
    private void ResShopItemChange(Message msg)
    {
        ResShopItemChangeMessage resShopItemChangeMessage = msg as ResShopItemChangeMessage;
        ShopType type = (ShopType)resShopItemChangeMessage.ShopType;
        ShopInfo shopInfo = FindShopInfo(type);
        if (shopInfo == null)
        {
            return;
        }
        ShopItemInfo item = resShopItemChangeMessage.ShopItem;
        List<ShopItemInfo> itemList = shopInfo.ItemList;
        // Only the first slot with the same Index is replaced and reported; an Index not found in
        // the list is dropped with no event.
        for (int i = 0; i < itemList.Count; i++)
        {
            if (itemList[i].Index == item.Index)
            {
                itemList[i] = item;
                if (OnShopItemChangeEvent != null)
                {
                    OnShopItemChangeEvent(type, item);
                }
                return;
            }
        }
    }
}
