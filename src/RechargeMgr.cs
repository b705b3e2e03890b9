/*
 * Keeps the client-side state of the in-game shop. This covers which commodities the server has
 * put on sale, how often each was bought, month and growth card data, VIP gift offers and a
 * bingo-style reward multiplier. Server messages arrive through handlers hooked on the network
 * Protocol in the constructor. Manager events from CampMgr, VipMgr, MonthCardMgr and GrowthCardMgr
 * are hooked in Init, and Destroy unhooks both sets and cancels the tick timer. Each handler
 * rewrites the shared lists, then recomputes derived views (the sorted on-sell list, the display
 * type list and per-commodity reward ratios) and raises events for listeners. Purchases start from
 * the Req methods, which check locally and then send a request or hand off to PlatformUtil, and
 * take effect only when the server result comes back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RechargeMgr : GameSystem
{
    /// <summary>
    /// Full commodity list from the last ResCommodityOnSell. That handler replaces the list object,
    /// so a reference taken through AllCommidityList before a refresh keeps the old contents.
    /// </summary>
    private List<RechargeBaseInfo> _allCommidityList = new List<RechargeBaseInfo>();

    /// <summary>
    /// Filtered and sorted view of _allCommidityList. UpdateCommidityOnSellList rebuilds it in
    /// place, so a reference held through OnSellCommidityList sees each rebuild.
    /// </summary>
    private List<RechargeBaseInfo> _onSellCommidity = new List<RechargeBaseInfo>();

    /// <summary>
    /// VIP gift offers built from ResCommodityExtraInfo. LeftTimeTick removes entries once they
    /// report IsExpired.
    /// </summary>
    private List<VipRechargeBaseInfo> _vipGiftList = new List<VipRechargeBaseInfo>();

    /// <summary>
    /// Display type ids from RechargeCommoditySetting that have at least one on-sell commodity,
    /// kept in config order.
    /// </summary>
    private List<int> _commidityTypeList = new List<int>();

    /// <summary>
    /// One NormalCommodity wrapper per Normal-type entry of _allCommidityList. InitCommodity
    /// rebuilds them with zero purchases, and they then get counts from _normalCommodityInfos.
    /// </summary>
    private List<NormalCommodity> _normalCommodityList = new List<NormalCommodity>();

    /// <summary>
    /// Server purchase counts per normal commodity. ResCommodityInfos replaces this wholesale, and
    /// UpdateCurNormalCommodityInfo adds or updates single entries.
    /// </summary>
    private List<NormalCommodityInfo> _normalCommodityInfos = new List<NormalCommodityInfo>();

    private List<GrowthCardInfo> _growthCardInfos = new List<GrowthCardInfo>();

    private List<MonthCardInfo> _monthCardInfos = new List<MonthCardInfo>();

    private List<FirstChargeCommodityInfo> _firstChargeCommodityInfos = new List<FirstChargeCommodityInfo>();

    private List<MultiRechargeInfo> _multiRechargeInfos = new List<MultiRechargeInfo>();

    /// <summary>
    /// Rewards of the normal commodity bought most recently, refilled on each such purchase.
    /// </summary>
    private List<RewardItem> _curNormalCommodityRewardList = new List<RewardItem>();

    /// <summary>
    /// Bought VIP gifts. When filled from the server, only ids present in _vipGiftList are kept.
    /// </summary>
    private List<NormalCommodityInfo> _purchasedVipGiftInfos = new List<NormalCommodityInfo>();

    /// <summary>
    /// Activity types whose camp is currently open, plus config entries with ActivityType 0, which
    /// are kept regardless.
    /// </summary>
    private List<int> _rechargeCampList = new List<int>();

    /// <summary>
    /// Set from ResRechargeStateMessage, where only State 1 opens it. CanPurchaseCommodity checks
    /// it for every item except those with PriceType 2.
    /// </summary>
    private bool _isOpen;

    /// <summary>
    /// Bingo uses so far. Together with _maxBingoCount it gives LeftBingoCount.
    /// </summary>
    private int _bingoCount;

    private int _maxBingoCount;

    /// <summary>
    /// Both multipliers start at 1f, the same value GetBaseRewardRatio returns when no bonus
    /// applies.
    /// </summary>
    private float _maxBaseRewardRatio = 1f;

    private float _curBaseRewardRatio = 1f;

    private bool _isBaseRewardRatioActivityOpen;

    /// <summary>
    /// Commodity ids reported by ResSoulBingoCommodity. Ids in this list no longer get the raised
    /// ratio.
    /// </summary>
    private List<int> _purchasedBaseRewardRatioCommodityList = new List<int>();

    /// <summary>
    /// Scales server integer prices to currency units: 600 becomes 6.0.
    /// </summary>
    private const float PRICE_RATIO = 0.01f;

    /// <summary>
    /// Timer driving LeftTimeTick; ClearTimer cancels it and drops the reference.
    /// </summary>
    private TimerEvent _leftTimer;

    private bool _hasCanBuyVipGift;

    public event Callback InitEvent;

    /// <summary>
    /// Raised for every recharge result, successful or not; the isSuccess field tells them apart.
    /// </summary>
    public event Callback<RechargeResult> OnRechargeSuccessEvent;

    public event Callback OnRequestRechargeEvent;

    public event Callback OnInitCommodityInfoEvent;

    /// <summary>
    /// Receives commodity id, its type and the server's purchase count once a purchase has been
    /// applied.
    /// </summary>
    public event Callback<int, CommodityType, int> OnPurchaseCommodityEvent;

    public event Callback OnCommidityOnSellListUpdateEvent;

    public event Callback OnRechargeActivityChangedEvent;

    public event Callback BingoCountChangedEvent;

    /// <summary>
    /// Receives the change in ratio, not the new value.
    /// </summary>
    public event Callback<float> MaxBaseRewardRatioChangedEvent;

    public event Callback CurBaseRewardRatioChangedEvent;

    public event Callback CommodityBaseRewardRatioChangedEvent;

    public event Callback HasCanBuyGiftEvent;

    public event Callback TickEvent;

    public event Callback CommodityExtraInfoChangedEvent;

    public RechargeMgr()
    {
        // Protocol handlers are attached from construction on, unlike the manager events attached
        // in Init. Destroy detaches the same eight handlers.
        Protocol protocol = Singleton<UnityNetWork>.Instance.Protocol;
        protocol.OnResCommodityOnSellMessage += ResCommodityOnSell;
        protocol.OnResCommodityInfosMessage += ResCommodityInfos;
        protocol.OnResRechargeStateMessage += ResRechargeStateMessage;
        protocol.OnResSoulBingoCommodityMessage += ResSoulBingoCommodity;
        protocol.OnResRechargeSoulBingoMessage += ResRechargeSoulBingo;
        protocol.OnResRechargeMessage += ResRecharge;
        protocol.OnResBuySoulItemMessage += ResBuySoulItem;
        protocol.OnResCommodityExtraInfoMessage += ResCommodityExtraInfo;
    }

    public bool IsBaseRewardRatioActivityOpen
    {
        get
        {
            return this._isBaseRewardRatioActivityOpen;
        }
    }

    public float CurBaseRewardRatio
    {
        get
        {
            return this._curBaseRewardRatio;
        }
        private set
        {
            // Equal values return early, so the event fires only on a real change. The same
            // pattern holds for the other private setters below.
            if (this._curBaseRewardRatio == value)
            {
                return;
            }
            this._curBaseRewardRatio = value;
            if (this.CurBaseRewardRatioChangedEvent != null)
            {
                this.CurBaseRewardRatioChangedEvent();
            }
        }
    }

    public float MaxBaseRewardRatio
    {
        get
        {
            return this._maxBaseRewardRatio;
        }
        private set
        {
            if (this._maxBaseRewardRatio == value)
            {
                return;
            }
            // Delta passed to listeners: going from 1.0 to 1.5 passes 0.5.
            float obj = value - this._maxBaseRewardRatio;
            this._maxBaseRewardRatio = value;
            // Commodity ratios are recomputed before the event fires, so listeners already read
            // updated NormalCommodity values.
            this.UpdateCommodityBaseRewardRatio();
            if (this.MaxBaseRewardRatioChangedEvent != null)
            {
                this.MaxBaseRewardRatioChangedEvent(obj);
            }
        }
    }

    public int BingoCount
    {
        get
        {
            return this._bingoCount;
        }
        private set
        {
            if (this._bingoCount == value)
            {
                return;
            }
            this._bingoCount = value;
            if (this.BingoCountChangedEvent != null)
            {
                this.BingoCountChangedEvent();
            }
        }
    }

    public int MaxBingoCount
    {
        get
        {
            return this._maxBingoCount;
        }
        private set
        {
            if (this._maxBingoCount == value)
            {
                return;
            }
            this._maxBingoCount = value;
            // Uses the same BingoCountChangedEvent as BingoCount, so listeners must re-read both
            // values.
            if (this.BingoCountChangedEvent != null)
            {
                this.BingoCountChangedEvent();
            }
        }
    }

    public int LeftBingoCount
    {
        get
        {
            // Example: a cap of 3 and a count of 1 give 2. The result goes below zero if the count
            // exceeds the cap; ReqRechargeSoulBingo treats zero or less as none left.
            return this.MaxBingoCount - this.BingoCount;
        }
    }

    public bool IsOpen
    {
        get
        {
            return this._isOpen;
        }
    }

    public List<VipRechargeBaseInfo> OnSellVipRecommend
    {
        get
        {
            return this._vipGiftList;
        }
    }

    public List<RechargeBaseInfo> OnSellCommidityList
    {
        get
        {
            return this._onSellCommidity;
        }
    }

    public List<RechargeBaseInfo> AllCommidityList
    {
        get
        {
            return this._allCommidityList;
        }
    }

    public List<RewardItem> CurNormalCommodityRewardList
    {
        get
        {
            return this._curNormalCommodityRewardList;
        }
    }

    public List<int> RechargeCampList
    {
        get
        {
            return this._rechargeCampList;
        }
    }

    public List<GrowthCardInfo> GrowthCardInfos
    {
        get
        {
            return this._growthCardInfos;
        }
    }

    public List<MonthCardInfo> MonthCardInfos
    {
        get
        {
            return this._monthCardInfos;
        }
    }

    public List<FirstChargeCommodityInfo> FirstChargeCommodityInfos
    {
        get
        {
            return this._firstChargeCommodityInfos;
        }
    }

    public List<MultiRechargeInfo> MultiRechargeInfos
    {
        get
        {
            return this._multiRechargeInfos;
        }
    }

    public override void Destroy()
    {
        UnityNetWork instance = Singleton<UnityNetWork>.Instance;
        // Both singletons are null-checked here, so teardown still runs its remaining steps when
        // either manager is already gone.
        if (instance != null)
        {
            Protocol protocol = instance.Protocol;
            protocol.OnResCommodityOnSellMessage -= ResCommodityOnSell;
            protocol.OnResCommodityInfosMessage -= ResCommodityInfos;
            protocol.OnResRechargeStateMessage -= ResRechargeStateMessage;
            protocol.OnResSoulBingoCommodityMessage -= ResSoulBingoCommodity;
            protocol.OnResRechargeSoulBingoMessage -= ResRechargeSoulBingo;
            protocol.OnResRechargeMessage -= ResRecharge;
            protocol.OnResBuySoulItemMessage -= ResBuySoulItem;
            protocol.OnResCommodityExtraInfoMessage -= ResCommodityExtraInfo;
        }
        GameManager instance2 = Singleton<GameManager>.Instance;
        if (instance2 != null)
        {
            CampMgr campMgr = instance2.CampMgr;
            campMgr.OnActivitiesChangeEvent -= OnActivitiesChange;
            campMgr.OnActivityChangeEvent -= OnActivityChange;
            instance2.VipMgr.OnVipPrivilegeChangeEvent -= OnVipPrivilegeChange;
            instance2.MonthCardMgr.OnPurchasedMonthCardEvent -= OnPurchasedMonthCard;
            instance2.MonthCardMgr.OnMonthCardValidityChangedEvent -= OnMonthCardValidityChanged;
            instance2.GrowthCardMgr.OnUseGrowthCardEvent -= OnUseGrowthCard;
        }
        // Stops the repeating tick so LeftTimeTick no longer runs after teardown.
        this.ClearTimer();
    }

    public override void Init()
    {
        GameManager instance = Singleton<GameManager>.Instance;
        CampMgr campMgr = instance.CampMgr;
        campMgr.OnActivitiesChangeEvent += OnActivitiesChange;
        campMgr.OnActivityChangeEvent += OnActivityChange;
        instance.VipMgr.OnVipPrivilegeChangeEvent += OnVipPrivilegeChange;
        instance.MonthCardMgr.OnPurchasedMonthCardEvent += OnPurchasedMonthCard;
        instance.GrowthCardMgr.OnUseGrowthCardEvent += OnUseGrowthCard;
        instance.MonthCardMgr.OnMonthCardValidityChangedEvent += OnMonthCardValidityChanged;
        // Clearing first means a repeated Init replaces the timer instead of running a second one
        // alongside it.
        this.ClearTimer();
        this._leftTimer = Singleton<TimerEventMgr>.Instance.Add(0f, LeftTimeTick, 0, 1f, TimeType.Unscaled);
    }

    private void ClearTimer()
    {
        if (this._leftTimer != null)
        {
            this._leftTimer.Cancel();
            this._leftTimer = null;
        }
    }

    public override void OnLogin(bool isInit)
    {
        if (!isInit)
        {
            return;
        }
    }

    public override void OnStart(bool isInit)
    {
        if (!isInit)
        {
            return;
        }
        // The Recharge system is marked unlocked only on the initial start.
        Singleton<GameManager>.Instance.SystemUnLockMgr.UpdateSystemUnlockState(SystemType.Recharge, true, 0);
    }

    private void OnActivitiesChange()
    {
        this.InitRechargeActivities();
    }

    private void OnActivityChange(CampType type)
    {
        // Only the bingo ratio and pay activity types rebuild the list; other camp changes are
        // ignored.
        if (!RechargeMgr.IsRechargeActivity(type))
        {
            return;
        }
        this.InitRechargeActivities();
    }

    private void InitRechargeActivities()
    {
        // The list is rebuilt from scratch from RechargeActivityConfig on each call.
        this._rechargeCampList.Clear();
        CampMgr campMgr = Singleton<GameManager>.Instance.CampMgr;
        List<RechargeActivityConfig> configList = Singleton<ConfigManager>.Instance.RechargeActivityConfig.ConfigList;
        for (int i = 0; i < configList.Count; i++)
        {
            RechargeActivityConfig rechargeActivityConfig = configList[i];
            MainCamp mainCampByType = campMgr.GetMainCampByType((CampType)rechargeActivityConfig.ActivityType);
            // ActivityType 0 is added even when no camp exists for it.
            if (mainCampByType != null || rechargeActivityConfig.ActivityType == 0)
            {
                this._rechargeCampList.Add(rechargeActivityConfig.ActivityType);
            }
        }
        bool isBaseRewardRatioActivityOpen = this._isBaseRewardRatioActivityOpen;
        // -1 is passed as the default, so any other returned value means the ratio activity is
        // open.
        int openedSystemParam = campMgr.GetOpenedSystemParam(CampType.RechargeBaseRewardRatio, -1);
        this._isBaseRewardRatioActivityOpen = (openedSystemParam != -1);
        // Ratios are recomputed only when the open state flips, because GetBaseRewardRatio returns
        // 1 whenever the activity is closed.
        if (isBaseRewardRatioActivityOpen != this._isBaseRewardRatioActivityOpen)
        {
            this.UpdateCommodityBaseRewardRatio();
        }
        if (this.OnRechargeActivityChangedEvent != null)
        {
            this.OnRechargeActivityChangedEvent();
        }
    }

    private void UpdateVipRechargeInfo()
    {
        GameManager instance = Singleton<GameManager>.Instance;
        MainPlayer mainPlayer = instance.MainPlayer;
        PlayerBaseInfo playerInfo = mainPlayer.PlayerInfo;
        int vipLevel = playerInfo.VipLevel;
        SystemUnlockMgr systemUnLockMgr = instance.SystemUnLockMgr;
        // True when some listed gift is still unbought and the VIP level reaches the first gift's
        // VipShow. The count test runs first and short-circuits, so when it passes the list holds
        // at least one entry and index 0 exists.
        bool flag = this._purchasedVipGiftInfos.Count < this.OnSellVipRecommend.Count && vipLevel >= this.OnSellVipRecommend[0].VipShow;
        systemUnLockMgr.UpdateSystemUnlockState(SystemType.VipRechargeCommodity, flag, 0);
        this.UpdateCanBuyVipGiftState();
        if (this.CommodityExtraInfoChangedEvent != null)
        {
            this.CommodityExtraInfoChangedEvent();
        }
    }

    /// <summary>
    /// Used by OnActivityChange to decide whether a single camp change affects recharge state.
    /// </summary>
    private static bool IsRechargeActivity(CampType activityType)
    {
        return activityType == CampType.RechargeBaseRewardRatio || activityType == CampType.Pay;
    }

    private void OnPurchasedMonthCard(int commodityId, bool isExpiry)
    {
        // The arguments are ignored. Any month card purchase rebuilds the on-sell list, since a
        // PurchasedCommodity precondition may now pass.
        UpdateCommidityOnSellList();
    }

    private void OnMonthCardValidityChanged(int commodityId, MonthCardMgr.ValidityChangedType type, int validity)
    {
        this.UpdateMonthCard(commodityId, validity);
    }

    private void OnUseGrowthCard(int commodityId, bool isExpiry, int useValue)
    {
        this.UpdateGrowthCard(commodityId, useValue);
    }

    private void UpdateMonthCard(int commodityId, int validity)
    {
        // The MonthCardInfo is created the first time the id is seen, then its LastTime is
        // overwritten.
        MonthCardInfo monthCardInfo = this.GetMonthCardInfo(commodityId);
        if (monthCardInfo == null)
        {
            monthCardInfo = new MonthCardInfo();
            monthCardInfo.CardId = commodityId;
            this._monthCardInfos.Add(monthCardInfo);
        }
        monthCardInfo.LastTime = validity;
    }

    private void UpdateGrowthCard(int commodityId, int useValue)
    {
        // The GrowthCardInfo is created the first time the id is seen, then its UsedValue is
        // overwritten.
        GrowthCardInfo growthCardInfo = this.GetGrowthCardInfo(commodityId);
        if (growthCardInfo == null)
        {
            growthCardInfo = new GrowthCardInfo();
            growthCardInfo.CommodityId = commodityId;
            this._growthCardInfos.Add(growthCardInfo);
        }
        growthCardInfo.UsedValue = useValue;
    }

    /// <summary>
    /// Records the server count, refreshes the reward list of this purchase and copies the count
    /// into the wrapper. It then rebuilds the on-sell list so purchase-based preconditions are
    /// re-evaluated.
    /// </summary>
    private void UpdateCurNormalCommodityInfo(int commodityId, int purchasedTimes)
    {
        NormalCommodityInfo normalCommodityInfo = this.GetNormalCommodityInfo(commodityId);
        if (normalCommodityInfo == null)
        {
            normalCommodityInfo = new NormalCommodityInfo();
            normalCommodityInfo.CommodityId = commodityId;
            this._normalCommodityInfos.Add(normalCommodityInfo);
        }
        normalCommodityInfo.BuyTime = purchasedTimes;
        NormalCommodity normalCommodity = this.GetNormalCommodity(commodityId);
        this._curNormalCommodityRewardList.Clear();
        this._curNormalCommodityRewardList.AddRange(normalCommodity.GetRewardItemList());
        normalCommodity.PurchasedTimes = purchasedTimes;
        this.UpdateCommidityOnSellList();
    }

    /// <summary>
    /// The on-sell list is rebuilt first so VipLevel preconditions see the new level. VIP gift
    /// visibility follows, then the bingo cap is taken from the RechargeBingoTimes privilege.
    /// </summary>
    private void OnVipPrivilegeChange()
    {
        UpdateCommidityOnSellList();
        UpdateVipRechargeInfo();

        var vipMgr = Singleton<GameManager>.Instance.VipMgr;
        PrivilegeInfo functionInfo = vipMgr.GetVipInfo(PrivilegeID.RechargeBingoTimes);
        MaxBingoCount = functionInfo.GetFunctionValue();
    }

    /// <summary>
    /// Copies BuyTime into each wrapper; wrappers with no server info are reset to 0.
    /// </summary>
    private void InitNormalCommodityInfo()
    {
        for (int i = 0; i < this._normalCommodityList.Count; i++)
        {
            NormalCommodity normalCommodity = this._normalCommodityList[i];
            NormalCommodityInfo normalCommodityInfo = this.GetNormalCommodityInfo(normalCommodity.CommodityID);
            int purchasedTimes = 0;
            if (normalCommodityInfo != null)
            {
                purchasedTimes = normalCommodityInfo.BuyTime;
            }
            normalCommodity.PurchasedTimes = purchasedTimes;
        }
    }

    /// <summary>
    /// Precondition types other than PurchasedCommodity and VipLevel always pass. Example: a
    /// VipLevel condition of 5 with CurVipLv 3 gives false.
    /// </summary>
    public bool IsMeetPurchasePrecondition(RechargeBaseInfo commodityInfo)
    {
        bool result = true;
        RechargePreCondition precondition = commodityInfo.Precondition;
        PurchasePrecondition type = (PurchasePrecondition)precondition.Type;
        if (type != PurchasePrecondition.PurchasedCommodity)
        {
            if (type == PurchasePrecondition.VipLevel)
            {
                result = (Singleton<GameManager>.Instance.VipMgr.CurVipLv >= precondition.Condition);
            }
        }
        else
        {
            result = this.IsPurchasedCommodity(precondition.Condition);
        }
        return result;
    }

    /// <summary>
    /// Only a raw CommodityType of 8 counts; every other value returns false.
    /// </summary>
    public bool IsVipRecommendCommodity(RechargeBaseInfo commodityInfo)
    {
        bool result = false;
        int commodityType = commodityInfo.CommodityType;
        if (commodityType == 8)
        {
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Builds wrappers for the Normal type only, each starting at 0 purchases.
    /// InitNormalCommodityInfo has to run afterwards to restore counts, as ResCommodityOnSell does.
    /// </summary>
    private void InitCommodity()
    {
        this._normalCommodityList.Clear();
        for (int i = 0; i < this._allCommidityList.Count; i++)
        {
            RechargeBaseInfo rechargeBaseInfo = this._allCommidityList[i];
            CommodityType commodityType = (CommodityType)rechargeBaseInfo.CommodityType;
            if (commodityType == CommodityType.Normal)
            {
                NormalCommodity item = new NormalCommodity(rechargeBaseInfo, 0);
                this._normalCommodityList.Add(item);
            }
        }
        if (this.InitEvent != null)
        {
            this.InitEvent();
        }
    }

    /// <summary>
    /// Growth cards and the RechrageAvtive and MutiRechrage types are never listed; everything else
    /// must pass IsMeetPurchasePrecondition. The list is sorted before listeners are notified.
    /// </summary>
    private void UpdateCommidityOnSellList()
    {
        this._onSellCommidity.Clear();
        for (int i = 0; i < this._allCommidityList.Count; i++)
        {
            RechargeBaseInfo rechargeBaseInfo = this._allCommidityList[i];
            CommodityType commodityType = (CommodityType)rechargeBaseInfo.CommodityType;
            if (commodityType != CommodityType.GrowthCard && commodityType != CommodityType.RechrageAvtive && commodityType != CommodityType.MutiRechrage)
            {
                if (this.IsMeetPurchasePrecondition(rechargeBaseInfo))
                {
                    this._onSellCommidity.Add(rechargeBaseInfo);
                }
            }
        }
        this.SortCommidityOnSellList();
        if (this.OnCommidityOnSellListUpdateEvent != null)
        {
            this.OnCommidityOnSellListUpdateEvent();
        }
    }

    /// <summary>
    /// Applies a confirmed purchase by type. For growth and month cards the stored value is written
    /// back unchanged, or 0 for a new id, so the effect is that an info entry exists afterwards.
    /// </summary>
    private void PurchaseCommodity(int commodityId, int purchasedTimes)
    {
        RechargeBaseInfo rechargeBaseInfo = this.GetRechargeBaseInfo(commodityId);
        CommodityType commodityType = (CommodityType)rechargeBaseInfo.CommodityType;
        if (commodityType == CommodityType.Normal)
        {
            this.UpdateCurNormalCommodityInfo(commodityId, purchasedTimes);
        }
        if (commodityType == CommodityType.GrowthCard)
        {
            GrowthCardInfo growthCardInfo = this.GetGrowthCardInfo(commodityId);
            int useValue = (growthCardInfo != null) ? growthCardInfo.UsedValue : 0;
            this.UpdateGrowthCard(commodityId, useValue);
        }
        if (commodityType == CommodityType.MonthCard || commodityType == CommodityType.PermanentMonthCard)
        {
            MonthCardInfo monthCardInfo = this.GetMonthCardInfo(commodityId);
            int validity = (monthCardInfo != null) ? monthCardInfo.LastTime : 0;
            this.UpdateMonthCard(commodityId, validity);
        }
        // UpdateVipGiftInfos records the id only if it is in _vipGiftList.
        if (commodityType == CommodityType.VipRechargeVommodity)
        {
            UpdateVipGiftInfos(commodityId);
        }
        if (this.OnPurchaseCommodityEvent != null)
        {
            this.OnPurchaseCommodityEvent(commodityId, commodityType, purchasedTimes);
        }
    }

    private void ResRechargeStateMessage(Message msg)
    {
        ResRechargeStateMessage resRechargeStateMessage = msg as ResRechargeStateMessage;
        // Any state other than 1 closes recharge.
        this._isOpen = (resRechargeStateMessage.State == 1);
    }

    private void ResCommodityInfos(Message msg)
    {
        ResCommodityInfosMessage resCommodityInfosMessage = msg as ResCommodityInfosMessage;
        // Replaces all five info lists. If this arrives before the on-sell list,
        // _normalCommodityList is still empty and the counts are applied later, when
        // ResCommodityOnSell calls InitNormalCommodityInfo.
        this._normalCommodityInfos = resCommodityInfosMessage.GetNormalInfos();
        this._growthCardInfos = resCommodityInfosMessage.GetGrowthCardInfos();
        this._monthCardInfos = resCommodityInfosMessage.GetMonthCardInfos();
        this._firstChargeCommodityInfos = resCommodityInfosMessage.GetFistChargeInfos();
        this._multiRechargeInfos = resCommodityInfosMessage.GetMultiRechargeInfos();
        this.InitCommodityInfo();
    }

    /// <summary>
    /// Pushes stored counts into the wrappers and re-sorts the on-sell list before raising
    /// OnInitCommodityInfoEvent.
    /// </summary>
    private void InitCommodityInfo()
    {
        this.InitNormalCommodityInfo();
        this.SortCommidityOnSellList();
        if (this.OnInitCommodityInfoEvent != null)
        {
            this.OnInitCommodityInfoEvent();
        }
    }

    private void ResCommodityOnSell(Message msg)
    {
        ResCommodityOnSellMessage resCommodityOnSellMessage = msg as ResCommodityOnSellMessage;
        // A new list object replaces the old one, so every derived view below must be rebuilt from
        // it.
        this._allCommidityList = resCommodityOnSellMessage.GetOnsellList();
        if (Global.LOG)
        {
            Debug.Log(string.Format("server refresh commodity selling list at time:{0}", Singleton<TimeManager>.Instance.SystemTime));
        }
        // Order matters. Wrappers are rebuilt, counts restored, then the on-sell list filtered.
        // UpdateCommidityTypeList reads that filtered list, and UpdateCommodityBaseRewardRatio
        // needs the new wrappers. InitCommodityInfo then repeats the count copy and sort and
        // raises its event.
        this.InitCommodity();
        this.InitNormalCommodityInfo();
        this.UpdateCommidityOnSellList();
        this.UpdateCommidityTypeList();
        this.UpdateCommodityBaseRewardRatio();
        this.InitCommodityInfo();
    }

    private void ResBuySoulItem(Message msg)
    {
        ResBuySoulItemMessage resBuySoulItemMessage = msg as ResBuySoulItemMessage;
        // Non-zero results are dropped without any event.
        if (resBuySoulItemMessage.Result == 0)
        {
            this.PurchaseCommodity(resBuySoulItemMessage.CommodityId, resBuySoulItemMessage.BuyTime);
        }
    }

    private void ResRecharge(Message msg)
    {
        ResRechargeMessage resRechargeMessage = msg as ResRechargeMessage;
        int commodityId = resRechargeMessage.CommodityId;
        bool flag = resRechargeMessage.Result == 0;
        // The event fires for failed results too, before any state changes. The amount is Price
        // times 0.01, so 3000 becomes 30.
        if (this.OnRechargeSuccessEvent != null)
        {
            var e = new RechargeResult()
            {
                orderId = resRechargeMessage.OrderId,
                commodityId = commodityId,
                currencyAmount = (float)resRechargeMessage.Price * RechargeMgr.PRICE_RATIO,
                isSuccess = flag
            };
            this.OnRechargeSuccessEvent(e);
        }
        // Purchase state is updated only on result 0.
        if (flag)
        {
            this.PurchaseCommodity(commodityId, resRechargeMessage.BuyTime);
        }
    }

    private void ResSoulBingoCommodity(Message msg)
    {
        ResSoulBingoCommodityMessage resSoulBingoCommodityMessage = msg as ResSoulBingoCommodityMessage;
        List<int> commodityIds = resSoulBingoCommodityMessage.GetCommodityIds();
        // Skips the update when the same ids arrive again, avoiding a recompute of every commodity
        // ratio.
        if (this.IsPurchasedBaseRewardRatioCommodityListChange(commodityIds))
        {
            this._purchasedBaseRewardRatioCommodityList.Clear();
            this._purchasedBaseRewardRatioCommodityList.AddRange(commodityIds);
            this.UpdateCommodityBaseRewardRatio();
        }
    }

    private void ResCommodityExtraInfo(Message msg)
    {
        // _vipGiftList must be filled before the second loop, because IsVipGiftCommodity reads it
        // to filter the purchased entries.
        this._vipGiftList.Clear();
        ResCommodityExtraInfoMessage resCommodityExtraInfoMessage = msg as ResCommodityExtraInfoMessage;
        List<RechargeExtraInfo> onsellExtraList = resCommodityExtraInfoMessage.GetOnsellExtraList();
        List<NormalCommodityInfo> vipGiftInfos = resCommodityExtraInfoMessage.GetVipGiftInfos();
        for (int i = 0; i < onsellExtraList.Count; i++)
        {
            VipRechargeBaseInfo item = new VipRechargeBaseInfo(onsellExtraList[i]);
            this._vipGiftList.Add(item);
        }
        this._purchasedVipGiftInfos.Clear();
        for (int j = 0; j < vipGiftInfos.Count; j++)
        {
            NormalCommodityInfo normalCommodityInfo = vipGiftInfos[j];
            if (this.IsVipGiftCommodity(normalCommodityInfo.CommodityId))
            {
                this._purchasedVipGiftInfos.Add(normalCommodityInfo);
            }
        }
        this.UpdateVipRechargeInfo();
    }

    /// <summary>
    /// Reports a change when the sizes differ or any new id is missing from the current list.
    /// </summary>
    private bool IsPurchasedBaseRewardRatioCommodityListChange(List<int> newList)
    {
        if (newList.Count != this._purchasedBaseRewardRatioCommodityList.Count)
        {
            return true;
        }
        for (int i = 0; i < newList.Count; i++)
        {
            if (!this._purchasedBaseRewardRatioCommodityList.Contains(newList[i]))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Sets each wrapper's ratio, then raises the event even when no value changed.
    /// </summary>
    private void UpdateCommodityBaseRewardRatio()
    {
        for (int i = 0; i < this._normalCommodityList.Count; i++)
        {
            NormalCommodity normalCommodity = this._normalCommodityList[i];
            normalCommodity.BaseRewardRatio = this.GetBaseRewardRatio(normalCommodity);
        }
        if (this.CommodityBaseRewardRatioChangedEvent != null)
        {
            this.CommodityBaseRewardRatioChangedEvent();
        }
    }

    private float GetBaseRewardRatio(NormalCommodity commodity)
    {
        // Example: with the activity open and MaxBaseRewardRatio 1.5, a non-expired commodity with
        // ActivityCommodity 1 that is not in the purchased list gets 1.5. Once its id appears in
        // that list, it drops to 1.
        if (!this._isBaseRewardRatioActivityOpen || commodity.IsExpiry || commodity.CommodityBaseInfo.ActivityCommodity != 1 || this._purchasedBaseRewardRatioCommodityList.Contains(commodity.CommodityID))
        {
            return 1f;
        }
        return this.MaxBaseRewardRatio;
    }

    private void ResRechargeSoulBingo(Message msg)
    {
        ResRechargeSoulBingoMessage resRechargeSoulBingoMessage = msg as ResRechargeSoulBingoMessage;
        this.BingoCount = resRechargeSoulBingoMessage.Count;
        // Server multiples are scaled by 0.0001, so 15000 becomes 1.5. Each setter fires its own
        // event only when its value changes.
        this.MaxBaseRewardRatio = (float)resRechargeSoulBingoMessage.MaxMultiple * 0.0001f;
        this.CurBaseRewardRatio = (float)resRechargeSoulBingoMessage.CurMultiple * 0.0001f;
    }

    /// <summary>
    /// Success only means the request was sent. The new count and ratios arrive later in
    /// ResRechargeSoulBingo.
    /// </summary>
    public RechargeSoulBingoResult ReqRechargeSoulBingo()
    {
        if (!this._isBaseRewardRatioActivityOpen)
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning("BaseRewardRatioActivity NotOpen!");
            }
            return RechargeSoulBingoResult.BaseRewardRatioActivityNotOpen;
        }
        if (this.LeftBingoCount <= 0)
        {
            return RechargeSoulBingoResult.SoulBingoTimesNotEnough;
        }
        ReqRechargeSoulBingoMessage msg = new ReqRechargeSoulBingoMessage();
        Singleton<UnityNetWork>.Instance.SendMessage(msg, false);

        return RechargeSoulBingoResult.Success;
    }

    private void ReqBuySoulItem(int commodityId)
    {
        ReqBuySoulItemMessage reqBuySoulItemMessage = new ReqBuySoulItemMessage();
        reqBuySoulItemMessage.CommodityId = commodityId;
        Singleton<UnityNetWork>.Instance.SendMessage(reqBuySoulItemMessage, false);
    }

    public PurchaseFailedType ReqPurchaseLotteryItem(int commodityId, int count)
    {
        // Unit price: 5121 reads SilverBoxSoulPrice, 5122 reads GoldBoxSoulPrice, and any other id
        // uses the MillionsFortuneSetting price.
        LotterySetting configById = Singleton<ConfigManager>.Instance.Lottery.GetConfigById(1);
        int num = 0;
        if (commodityId == 5121)
        {
            num = configById.SilverBoxSoulPrice;
        }
        else if (commodityId == 5122)
        {
            num = configById.GoldBoxSoulPrice;
        }
        else
        {
            num = Singleton<ConfigManager>.Instance.MillionsFortuneSetting.GetConfigById(1).Price;
        }
        // The total is unit price times count, so a price of 100 and a count of 10 need 1000 Soul.
        if (Singleton<GameManager>.Instance.MainPlayer.PlayerInfo.Soul < num * count)
        {
            return PurchaseFailedType.SoulNotEnough;
        }
        // 5123 goes to the million lottery request; every other id goes to ReqBuyLotteryItem.
        if (commodityId == 5123)
        {
            this.ReqBuyMillionLotteryItem(count);
        }
        else
        {
            this.ReqBuyLotteryItem(commodityId, count);
        }
        return PurchaseFailedType.None;
    }

    private void ReqBuyLotteryItem(int commodityId, int count)
    {
        ReqBuyLotteryItemMessage reqBuyLotteryItemMessage = new ReqBuyLotteryItemMessage();
        // 5121 sends Type 0 and any other id sends Type 1.
        if (commodityId == 5121)
        {
            reqBuyLotteryItemMessage.Type = 0;
        }
        else
        {
            reqBuyLotteryItemMessage.Type = 1;
        }
        reqBuyLotteryItemMessage.Num = count;
        Singleton<UnityNetWork>.Instance.SendMessage(reqBuyLotteryItemMessage, false);
    }

    public void ReqBuyMillionLotteryItem(int count)
    {
        ReqBuyMillionLotteryItemMessage reqBuyMillionLotteryItemMessage = new ReqBuyMillionLotteryItemMessage();
        reqBuyMillionLotteryItemMessage.Num = count;
        Singleton<UnityNetWork>.Instance.SendMessage(reqBuyMillionLotteryItemMessage, false);
    }

    /// <summary>
    /// Items with PriceType 2 are paid in Soul through ReqBuySoulItem and skip the _isOpen check.
    /// All others go to PlatformUtil.Recharge with the raw PriceCount and the item's name, or the
    /// id as text when no item config exists.
    /// </summary>
    public PurchaseFailedType ReqPurchaseCommodity(int commodityId)
    {
        RechargeBaseInfo rechargeBaseInfo = this.GetRechargeBaseInfo(commodityId);
        if (rechargeBaseInfo == null)
        {
            return PurchaseFailedType.CommodityNotOnSell;
        }
        bool flag = rechargeBaseInfo.CommodityPrice.PriceType == 2;
        PurchaseFailedType purchaseFailedType = this.CanPurchaseCommodity(rechargeBaseInfo, !flag);
        if (purchaseFailedType == PurchaseFailedType.None)
        {
            if (flag)
            {
                this.ReqBuySoulItem(commodityId);
            }
            else
            {
                ItemConfig itemConfig = Singleton<ConfigManager>.Instance.Item.FindConfigById(rechargeBaseInfo.ItemID);
                string text = (itemConfig != null) ? LanUtil.GetLanStr(itemConfig.ItemName) : commodityId.ToString();
                // In the macOS editor nothing is sent and OnRequestRechargeEvent does not fire,
                // yet the method still returns None.
                if (Application.platform != RuntimePlatform.OSXEditor)
                {
                    PlatformUtil.Recharge(rechargeBaseInfo.CommodityPrice.PriceCount, commodityId, 1, text);
                    if (this.OnRequestRechargeEvent != null)
                    {
                        this.OnRequestRechargeEvent();
                    }
                }
            }
        }
        return purchaseFailedType;
    }

    /// <summary>
    /// Copies each argument into one request message and sends it; the result comes back later
    /// through ResRecharge.
    /// </summary>
    public void ReqRechargeTencentSuccess(string openId, string openKey, string payToken, int productId, string amount, string zoneId, string pf, string pfKey, int payPlatform)
    {
        ReqRechargeTencentMessage reqRechargeTencentMessage = new ReqRechargeTencentMessage();
        reqRechargeTencentMessage.OpenId = openId;
        reqRechargeTencentMessage.OpenKey = openKey;
        reqRechargeTencentMessage.PayToken = payToken;
        reqRechargeTencentMessage.ProductId = productId;
        reqRechargeTencentMessage.Amt = amount;
        reqRechargeTencentMessage.Zoneid = zoneId;
        reqRechargeTencentMessage.Pf = pf;
        reqRechargeTencentMessage.Pfkey = pfKey;
        reqRechargeTencentMessage.Type = payPlatform;
        Singleton<UnityNetWork>.Instance.SendMessage(reqRechargeTencentMessage, false);
    }

    /// <summary>
    /// Checks run in a fixed order and the first failure is returned: open state, expiry,
    /// precondition, Soul balance, then platform permission.
    /// </summary>
    private PurchaseFailedType CanPurchaseCommodity(RechargeBaseInfo info, bool ensureSystemOpen = true)
    {
        if (!this._isOpen && ensureSystemOpen)
        {
            return PurchaseFailedType.RechargeNotOpen;
        }
        if (this.IsCommodityExpiry(info))
        {
            return PurchaseFailedType.CommodityExpiry;
        }
        if (!this.IsMeetPurchasePrecondition(info))
        {
            return PurchaseFailedType.NotMeetPurchasePrecondition;
        }
        RechargePrice commodityPrice = info.CommodityPrice;
        int priceType = commodityPrice.PriceType;
        bool flag = priceType == 2;
        // Compares against the scaled price, so a PriceCount of 5000 needs at least 50 Soul.
        if (flag && Singleton<GameManager>.Instance.MainPlayer.PlayerInfo.Soul < RechargeMgr.GetPriceCount(commodityPrice))
        {
            return PurchaseFailedType.SoulNotEnough;
        }
        if (!PlatformUtil.CanPurchase())
        {
            return PurchaseFailedType.ForbiddenRecharge;
        }
        return PurchaseFailedType.None;
    }

    private bool IsCommodityOnsell(int commodityId)
    {
        for (int i = 0; i < this._allCommidityList.Count; i++)
        {
            if (this._allCommidityList[i].CommodityId == commodityId)
            {
                return true;
            }
        }
        return false;
    }

    private void SortCommidityOnSellList()
    {
        // Uses CompareCommodity, which reads current expiry, so the order can change after
        // purchases or card updates.
        this._onSellCommidity.Sort(CompareCommodity);
    }

    /// <summary>
    /// Linear search over the wrappers; logs a debug warning and returns null when the id is
    /// missing.
    /// </summary>
    public NormalCommodity GetNormalCommodity(int commodityId)
    {
        for (int i = 0; i < this._normalCommodityList.Count; i++)
        {
            NormalCommodity normalCommodity = this._normalCommodityList[i];
            if (normalCommodity.CommodityID == commodityId)
            {
                return normalCommodity;
            }
        }
        if (Global.DEBUG)
        {
            Debug.LogWarning(string.Format("Can't find normalCommodity:{0}", commodityId));
        }
        return null;
    }

    /// <summary>
    /// Non-expired items sort before expired ones, and within each group items are ordered by Sort.
    /// Example: a non-expired a with Sort 5 against an expired b with Sort 1 gives -1, so a comes
    /// first.
    /// </summary>
    private int CompareCommodity(RechargeBaseInfo a, RechargeBaseInfo b)
    {
        bool flag = this.IsCommodityExpiry(a);
        bool flag2 = this.IsCommodityExpiry(b);
        if (!flag && !flag2)
        {
            return RechargeMgr.CompareCommodityByOrder(a, b);
        }
        if (flag && flag2)
        {
            return RechargeMgr.CompareCommodityByOrder(a, b);
        }
        if (!flag)
        {
            return -1;
        }
        return 1;
    }

    private static int CompareCommodityByOrder(RechargeBaseInfo a, RechargeBaseInfo b)
    {
        // Ties return 0, so items with equal Sort have no fixed relative order after
        // List.Sort.
        if (a.Sort < b.Sort)
        {
            return -1;
        }
        if (a.Sort > b.Sort)
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Card-like types ask their own managers, RechrageAvtive and MutiRechrage always count as not
    /// bought, and anything else uses the normal wrapper's count.
    /// </summary>
    public bool IsPurchasedCommodity(int commodityId)
    {
        GameManager instance = Singleton<GameManager>.Instance;
        CommodityType commodityType = (CommodityType)this.GetRechargeBaseInfo(commodityId).CommodityType;
        if (commodityType == CommodityType.MonthCard || commodityType == CommodityType.PermanentMonthCard || commodityType == CommodityType.Privilege)
        {
            return instance.MonthCardMgr.GetMonthCard(commodityId).PurchasedTimes > 0;
        }
        if (commodityType == CommodityType.GrowthCard)
        {
            return instance.GrowthCardMgr.GetGrowthCard(commodityId).PurchasedTimes > 0;
        }
        if (commodityType == CommodityType.RechrageAvtive)
        {
            return false;
        }
        if (commodityType == CommodityType.MutiRechrage)
        {
            return false;
        }
        return this.GetNormalCommodity(commodityId).PurchasedTimes > 0;
    }

    /// <summary>
    /// Month cards and privileges never reach a limit, and a permanent month card or growth card is
    /// capped after one purchase. Normal items use Count, where 0 means no limit. Example: Count 3
    /// with 3 purchases returns true.
    /// </summary>
    public bool IsExceedMaxPurchaseCount(int commodityId)
    {
        GameManager instance = Singleton<GameManager>.Instance;
        RechargeBaseInfo rechargeBaseInfo = this.GetRechargeBaseInfo(commodityId);
        CommodityType commodityType = (CommodityType)rechargeBaseInfo.CommodityType;
        if (commodityType == CommodityType.MonthCard || commodityType == CommodityType.Privilege)
        {
            return false;
        }
        if (commodityType == CommodityType.PermanentMonthCard)
        {
            return instance.MonthCardMgr.GetMonthCard(commodityId).PurchasedTimes > 0;
        }
        if (commodityType == CommodityType.GrowthCard)
        {
            return instance.GrowthCardMgr.GetGrowthCard(commodityId).PurchasedTimes > 0;
        }
        if (commodityType == CommodityType.RechrageAvtive)
        {
            return false;
        }
        if (commodityType == CommodityType.MutiRechrage)
        {
            return false;
        }
        if (commodityType == CommodityType.VipRechargeVommodity)
        {
            return false;
        }
        NormalCommodity normalCommodity = this.GetNormalCommodity(commodityId);
        return rechargeBaseInfo.Count != 0 && normalCommodity.PurchasedTimes >= rechargeBaseInfo.Count;
    }

    /// <summary>
    /// Scans the filtered on-sell list, not the full list.
    /// </summary>
    public bool IsCommodityOnSellingOfDisplayType(int displayType)
    {
        for (int i = 0; i < this._onSellCommidity.Count; i++)
        {
            if (this._onSellCommidity[i].CommodityDisplayType == displayType)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Activity, VIP gift and Title types never count as expired here; cards defer to their
    /// managers and the rest to the normal wrapper.
    /// </summary>
    private bool IsCommodityExpiry(RechargeBaseInfo info)
    {
        int commodityId = info.CommodityId;
        GameManager instance = Singleton<GameManager>.Instance;
        CommodityType commodityType = (CommodityType)info.CommodityType;
        if (commodityType == CommodityType.MonthCard || commodityType == CommodityType.PermanentMonthCard || commodityType == CommodityType.Privilege)
        {
            return instance.MonthCardMgr.GetMonthCard(commodityId).IsExpiry;
        }
        if (commodityType == CommodityType.GrowthCard)
        {
            return instance.GrowthCardMgr.GetGrowthCard(commodityId).IsExpiry;
        }
        if (commodityType == CommodityType.RechrageAvtive)
        {
            return false;
        }
        if (commodityType == CommodityType.MutiRechrage)
        {
            return false;
        }
        if (commodityType == CommodityType.VipRechargeVommodity)
        {
            return false;
        }
        if (commodityType == CommodityType.Title)
        {
            return false;
        }
        return this.GetNormalCommodity(commodityId).IsExpiry;
    }

    /// <summary>
    /// Linear search; null when no info exists yet, which the Update methods handle by creating
    /// one.
    /// </summary>
    public GrowthCardInfo GetGrowthCardInfo(int commodityId)
    {
        for (int i = 0; i < this._growthCardInfos.Count; i++)
        {
            GrowthCardInfo growthCardInfo = this._growthCardInfos[i];
            if (growthCardInfo.CommodityId == commodityId)
            {
                return growthCardInfo;
            }
        }
        return null;
    }

    /// <summary>
    /// Matches on CardId; null when the card has no info yet.
    /// </summary>
    public MonthCardInfo GetMonthCardInfo(int commodityId)
    {
        for (int i = 0; i < this._monthCardInfos.Count; i++)
        {
            MonthCardInfo monthCardInfo = this._monthCardInfos[i];
            if (monthCardInfo.CardId == commodityId)
            {
                return monthCardInfo;
            }
        }
        return null;
    }

    /// <summary>
    /// Linear search; null means the commodity has never been bought as far as the server has
    /// reported.
    /// </summary>
    private NormalCommodityInfo GetNormalCommodityInfo(int commodityId)
    {
        for (int i = 0; i < this._normalCommodityInfos.Count; i++)
        {
            NormalCommodityInfo normalCommodityInfo = this._normalCommodityInfos[i];
            if (normalCommodityInfo.CommodityId == commodityId)
            {
                return normalCommodityInfo;
            }
        }
        return null;
    }

    /// <summary>
    /// Must run after UpdateCommidityOnSellList, because it reads the filtered list.
    /// </summary>
    private void UpdateCommidityTypeList()
    {
        this._commidityTypeList.Clear();
        List<RechargeCommoditySetting> configList = Singleton<ConfigManager>.Instance.RechargeCommoditySetting.ConfigList;
        for (int i = 0; i < configList.Count; i++)
        {
            RechargeCommoditySetting rechargeCommoditySetting = configList[i];
            bool flag = this.IsCommodityOnSellingOfDisplayType(rechargeCommoditySetting.CommodityTypeID);
            if (flag)
            {
                this._commidityTypeList.Add(rechargeCommoditySetting.CommodityTypeID);
            }
        }
    }

    /// <summary>
    /// Returns the live list, which UpdateCommidityTypeList clears and refills in place.
    /// </summary>
    public List<int> GetCommidityTypeList()
    {
        return this._commidityTypeList;
    }

    /// <summary>
    /// Searches the full list, not the on-sell view, so items failing their precondition are still
    /// found.
    /// </summary>
    public RechargeBaseInfo GetRechargeBaseInfo(int id)
    {
        for (int i = 0; i < this._allCommidityList.Count; i++)
        {
            RechargeBaseInfo rechargeBaseInfo = this._allCommidityList[i];
            if (rechargeBaseInfo.CommodityId == id)
            {
                return rechargeBaseInfo;
            }
        }
        if (Global.DEBUG)
        {
            Debug.LogWarning(string.Format("Can't find rechargeBaseInfo:{0}", id));
        }
        return null;
    }

    private bool IsExist(int id)
    {
        for (int i = 0; i < this._allCommidityList.Count; i++)
        {
            if (this._allCommidityList[i].CommodityId == id)
            {
                return true;
            }
        }
        if (Global.DEBUG)
        {
            Debug.LogWarningFormat("commodity:{0} not exist in commodityList", new object[]
            {
                id
            });
        }
        return false;
    }

    /// <summary>
    /// The id must be in the full commodity list first, then in the VIP gift list; otherwise null
    /// is returned.
    /// </summary>
    public VipRechargeBaseInfo GetVipRechargeBaseInfo(int id)
    {
        if (!this.IsExist(id))
        {
            return null;
        }
        for (int i = 0; i < this._vipGiftList.Count; i++)
        {
            VipRechargeBaseInfo vipRechargeBaseInfo = this._vipGiftList[i];
            if (vipRechargeBaseInfo.CommodityId == id)
            {
                return vipRechargeBaseInfo;
            }
        }
        if (Global.DEBUG)
        {
            Debug.LogWarning(string.Format("Can't find vipRechargeBaseInfo:{0}", id));
        }
        return null;
    }

    /// <summary>
    /// Checks only the current gift list, so gifts that LeftTimeTick has removed are no longer
    /// recognised.
    /// </summary>
    public bool IsVipGiftCommodity(int id)
    {
        for (int i = 0; i < this._vipGiftList.Count; i++)
        {
            VipRechargeBaseInfo vipRechargeBaseInfo = this._vipGiftList[i];
            if (vipRechargeBaseInfo.CommodityId == id)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Matches on the IOSAppProductId string and returns the first match, or null.
    /// </summary>
    public RechargeBaseInfo GetAppleCommodity(string productId)
    {
        for (int i = 0; i < this._allCommidityList.Count; i++)
        {
            RechargeBaseInfo rechargeBaseInfo = this._allCommidityList[i];
            if (rechargeBaseInfo.IOSAppProductId == productId)
            {
                return rechargeBaseInfo;
            }
        }
        if (Global.DEBUG)
        {
            Debug.LogWarning("not exist apple product: " + productId);
        }
        return null;
    }

    public static RechargeGrowthCardConfig GetRechargeGrowthCardConfig(int id)
    {
        return Singleton<ConfigManager>.Instance.RechargeGrowthCardConfig.GetConfigById(id);
    }

    public static RechargeCommoditySetting GetRechargeCommoditySetting(int id)
    {
        return Singleton<ConfigManager>.Instance.RechargeCommoditySetting.GetConfigById(id);
    }

    public static RechargeActivityConfig GetRechargeActivityConfig(int id)
    {
        return Singleton<ConfigManager>.Instance.RechargeActivityConfig.GetConfigById(id);
    }

    /// <summary>
    /// Example: a PriceCount of 5000 becomes 50.0.
    /// </summary>
    public static float GetPriceCount(RechargePrice price)
    {
        return (float)price.PriceCount * RechargeMgr.PRICE_RATIO;
    }

    private void LeftTimeTick()
    {
        int count = this._vipGiftList.Count;
        int i = 0;
        // The index advances only when nothing is removed, so the entry that slides into slot i is
        // checked too.
        while (i < this._vipGiftList.Count)
        {
            VipRechargeBaseInfo vipRechargeBaseInfo = this._vipGiftList[i];
            vipRechargeBaseInfo.UpdateLeftTime();
            if (vipRechargeBaseInfo.IsExpired)
            {
                this._vipGiftList.RemoveAt(i);
            }
            else
            {
                i++;
            }
        }
        // VIP info is refreshed only when the list size changed, while TickEvent fires on every
        // tick.
        if (this._vipGiftList.Count != count)
        {
            this.UpdateVipRechargeInfo();
        }
        if (this.TickEvent != null)
        {
            this.TickEvent();
        }
    }

    /// <summary>
    /// Linear scan of the purchased list by commodity id.
    /// </summary>
    public bool IsBuyVipGift(int commodityId)
    {
        for (int i = 0; i < this._purchasedVipGiftInfos.Count; i++)
        {
            if (this._purchasedVipGiftInfos[i].CommodityId == commodityId)
            {
                return true;
            }
        }
        return false;
    }

    private void UpdateVipGiftInfos(int commodityId)
    {
        if (!this.IsVipGiftCommodity(commodityId))
        {
            return;
        }
        var normalCommodityInfo = new NormalCommodityInfo()
        {
            CommodityId = commodityId
        };
        // Duplicates are not added, but the VIP info refresh runs either way.
        if (!this.IsBuyVipGift(commodityId))
        {
            this._purchasedVipGiftInfos.Add(normalCommodityInfo);
        }
        this.UpdateVipRechargeInfo();
    }

    /// <summary>
    /// Returns the first unbought gift, or the first gift when every one has been bought.
    /// </summary>
    public int GetDefaultVipBigGiftInfo()
    {
        for (int i = 0; i < this._vipGiftList.Count; i++)
        {
            int commodityId = this._vipGiftList[i].CommodityId;
            if (!this.IsBuyVipGift(commodityId))
            {
                return commodityId;
            }
        }
        return this._vipGiftList[0].CommodityId;
    }

    public bool HasCanBuyVipGift
    {
        get
        {
            return this._hasCanBuyVipGift;
        }
        private set
        {
            if (this._hasCanBuyVipGift == value)
            {
                return;
            }
            this._hasCanBuyVipGift = value;
            if (this.HasCanBuyGiftEvent != null)
            {
                this.HasCanBuyGiftEvent();
            }
        }
    }

    private void UpdateCanBuyVipGiftState()
    {
        // The flag becomes true as soon as any listed gift is missing from the purchased list. The
        // setter fires HasCanBuyGiftEvent only when the value flips.
        bool canBuyVipGift = false;
        var onSellVipRecommend = this.OnSellVipRecommend;
        for (int i = 0; i < onSellVipRecommend.Count; i++)
        {
            VipRechargeBaseInfo info = onSellVipRecommend[i];
            if (!this.IsBuyVipGift(info.CommodityId))
            {
                canBuyVipGift = true;
                break;
            }
        }

        this.HasCanBuyVipGift = canBuyVipGift;
    }
}
