/*
 * Keeps the client-side list of charge-day activity entries and opens or closes the feature as the
 * special-campaign manager reports changes. OnActiveitiesChange is the main path: it reads the
 * campaign items for this entrance type, falling back to the newer entrance type, then builds or
 * reconciles chrageInfoList, records the absolute end time and fires OpenEvent. UpdateInfo
 * refreshes single entries by Id, OnActivityChange closes the feature when a campaign is deleted,
 * and Tick counts down on each timer call. Init must run first, since it subscribes these handlers
 * and registers Tick.
 */
#pragma warning disable 414, 109

using System.Collections.Generic;
using System.Linq;
using UnityEngine;
/// <summary>
///连续充值/首冲系统 
/// 目前该系统的数据来自于数值接口返回的Campaign信息。这些个条目根据XXX类别划分，目前包括LianxuChongzhi和ShouchongChongzhi等。
/// 目前该系统使用和限时活动系统类似的实现。
/// 收到活动系统打开推送时，若该类活动中有对应类型的数据，则打开功能入口，显示活动信息
/// </summary>
public class NewContinueChargeDayMgr : GameSystem
{
    #region Event
    public event Callback CloseEvent;
    public event Callback OpenEvent;
    public event Callback TickEvent;
    public event Callback OnChrageDayEvent;
    #endregion

    /// <summary>
    /// Id of the last item, in server order, whose reward state is NotReached or Reached; 0 when
    /// none matches. Recomputed from scratch on each bulk build or reconcile.
    /// </summary>
    int canReward = 0;
    bool isOpen = false;
    private CampEntranceType _entranceType;
    private List<ChrageInfo> chrageInfoList = new List<ChrageInfo>();


    private TimerEvent _timerEvent;

    /// <summary>
    /// Remaining time copied from the first item's LeftTime. A value of -1 marks an activity
    /// without an end, and Tick then skips the countdown.
    /// </summary>
    private float _openLeftTime;
    /// <summary>
    /// Absolute end time: LeftTime plus TimeManager.SystemTime at the moment the list arrived. Tick
    /// subtracts the current SystemTime from it.
    /// </summary>
    private float _openTime;


    public NewContinueChargeDayMgr()
    { }


    public int CanReward
    {
        get { return canReward; }
        set { canReward = value; }
    }

    public CampEntranceType EntranceType
    {
        get { return _entranceType; }
        set { _entranceType = value; }
    }

    public bool IsOpen
    {
        get { return isOpen; }
        private set { isOpen = value; }
    }

    public List<ChrageInfo> ChrageInfoList
    {
        get { return chrageInfoList; }
        set { chrageInfoList = value; }
    }

    public float OpenLeftTime
    {
        get { return _openLeftTime; }
    }

    #region 初始化

    public override void Init()
    {
        Protocol pt = Singleton<UnityNetWork>.Instance.Protocol;
        CampSpecialMgr csMgr = Singleton<GameManager>.Instance.CampSpecialMgr;
        csMgr.SingleCampVoChangedEvent += UpdateInfo;

        EntranceType = CampEntranceType.newContinueChargeDay;

        Singleton<GameManager>.Instance.CampSpecialMgr.OnActivitiesChangeEvent += OnActiveitiesChange;
        Singleton<GameManager>.Instance.CampSpecialMgr.OnDeleteActivityEvent += OnActivityChange;

        // Registers Tick with the timer manager on unscaled time, so the countdown does not follow
        // the game's time scale.
        _timerEvent = Singleton<TimerEventMgr>.Instance.Add(0, Tick, 0, 1.0f, TimeType.Unscaled);
    }

    private void Tick()
    {
        // There is nothing to count while the feature is closed or when the activity has no end
        // time.
        if (!IsOpen || _openLeftTime == -1f)
            return;

        float systemTime = Singleton<TimeManager>.Instance.SystemTime;
        // Recomputed from the stored end time rather than decremented. For example, _openTime 4600
        // at SystemTime 4000 gives 600, and Mathf.Max holds it at 0 once the end has passed.
        _openLeftTime = Mathf.Max(0, _openTime - systemTime);

        // At zero, listeners get CloseEvent and both charge-day system types are locked.
        if (_openLeftTime <= 0)
        {
            if (CloseEvent != null)
                CloseEvent();

            UpdateSystemUnlock();
        }

        if (TickEvent != null)
            TickEvent();
    }

    public override void OnLogin(bool isInit)
    {
        // Only the first login resets state; a login with isInit false keeps the list and flags.
        if (!isInit)
            return;

        canReward = 0;
        isOpen = false;

        ClearList();
    }

    private void ClearList()
    {
        chrageInfoList.Clear();
    }

    #endregion 初始化

    #region 销毁

    public override void Destroy()
    {
        UnityNetWork pt = Singleton<UnityNetWork>.Instance;
        Singleton<GameManager>.Instance.CampSpecialMgr.OnActivitiesChangeEvent -= OnActiveitiesChange;
        Singleton<GameManager>.Instance.CampSpecialMgr.OnDeleteActivityEvent -= OnActivityChange;
        Singleton<GameManager>.Instance.CampSpecialMgr.SingleCampVoChangedEvent -= UpdateInfo;
        ClearList();
    }

    #endregion 销毁


    private void UpdateInfo(CampVoExtend info)
    {
        if (info.Type != CampTypeExtend.newRechargeDay && info.Type != CampTypeExtend.zuixinnewRechargeDay)
            return;

        if (info.Type == CampTypeExtend.newRechargeDay || info.Type == CampTypeExtend.zuixinnewRechargeDay)
        {
            // An empty list means no bulk load has happened yet, so single updates are dropped and
            // OnChrageDayEvent is not raised.
            if (chrageInfoList.Count == 0)
                return;

            for (int i = 0; i < chrageInfoList.Count; i++)
            {
                ChrageInfo cInfo = null;
                // Entries are matched by Id; an item with no matching entry is not added.
                if (info.Id == chrageInfoList[i].Id)
                {
                    cInfo = chrageInfoList[i];
                    cInfo.UpdateInfo(info.Id, info.Describe, info.GetRewardItemList(), info.RewardState, info.TargetSystem, info.MainGroup, info.SubGroup, info.Condition, (int)info.CampSubPanelType, info.Ext3, info.Ext4);

                }
            }
            sortLianXu();
        }
        if (OnChrageDayEvent != null)
            OnChrageDayEvent();

    }

    private void OnActiveitiesChange()
    {
        GameManager gameMgr = Singleton<GameManager>.Instance;
        Dictionary<int, List<CampVoExtend>> dic = gameMgr.CampSpecialMgr.GetInfoDicByEntranceType(EntranceType);
        if (dic == null || dic.Count == 0)
        {
            // Falls back to the newer entrance type when the regular one has no items.
            dic = gameMgr.CampSpecialMgr.GetInfoDicByEntranceType(CampEntranceType.zuixinnewContinueChargeDay);
            
            if (dic == null || dic.Count == 0)
            {
                IsOpen = false;
                if (CloseEvent != null)
                    CloseEvent();
                return;
            }
        }

        // Only the first group of the dictionary is used; items in any further groups are ignored.
        List<CampVoExtend> list = dic.First().Value;

        float systemTime = Singleton<TimeManager>.Instance.SystemTime;
        // The first item's LeftTime stands for the whole activity. For example, LeftTime 3600 at
        // SystemTime 1000 gives _openTime 4600.
        if (list.Count != 0)
            _openLeftTime = list[0].LeftTime;

        if (list.Count != 0 && _openLeftTime != -1f)
        {
            _openTime = _openLeftTime + systemTime;
        }

        // An empty cache is built fresh and a filled one is reconciled in place. An empty item
        // list leaves the cache as it was, yet the feature is still opened below.
        if (list.Count != 0 && chrageInfoList.Count == 0)
        {
            InitHongActiveitList(list);
        }
        else if (list.Count != 0 && chrageInfoList.Count != 0)
        {
            UpdateHongActiveitList(list);
        }
        if (OnChrageDayEvent != null)
            OnChrageDayEvent();

        IsOpen = true;
        if (OpenEvent != null)
            OpenEvent();
        Singleton<GameManager>.Instance.SystemUnLockMgr.UpdateSystemUnlockState(SystemType.NewContinueChargeDay, true, 0);
    }

    private void InitHongActiveitList(List<CampVoExtend> info)
    {
        canReward = 0;
        for (int i = 0; i < info.Count; i++)
        {
            CampVoExtend campinfo = info[i];

            ChrageInfo cInfo = new ChrageInfo(campinfo.Id, campinfo.Describe, campinfo.GetRewardItemList(), campinfo.CampRewardState, campinfo.TargetSystem,
                campinfo.MainGroup, campinfo.SubGroup, campinfo.Condition, (int)campinfo.CampSubPanelType, campinfo.Ext3, campinfo.Ext4);

            chrageInfoList.Add(cInfo);

            if (campinfo.RewardState.Equals(CampRewardState.NotReached) || campinfo.RewardState == CampRewardState.Reached)
            {
                canReward = campinfo.Id;
            }
        }
        sortLianXu();
    }

    /// <summary>
    /// Reconciles by position, not by Id: item i overwrites cached entry i, extra items are
    /// appended and surplus entries are cut. With 5 cached and 3 incoming, entries 0 to 2 are
    /// overwritten, RemoveRange(3, 2) drops the rest, and the list is then sorted again.
    /// </summary>
    private void UpdateHongActiveitList(List<CampVoExtend> info)
    {
        canReward = 0;
        for (int i = 0; i < info.Count; i++)
        {

            CampVoExtend campinfo = info[i];
            ChrageInfo cInfo = null;

            if (i < chrageInfoList.Count)
            {
                cInfo = chrageInfoList[i];
                cInfo.UpdateInfo(campinfo.Id, campinfo.Describe, campinfo.GetRewardItemList(), campinfo.CampRewardState, campinfo.TargetSystem,
                    campinfo.MainGroup, campinfo.SubGroup, campinfo.Condition, (int)campinfo.CampSubPanelType, campinfo.Ext3, campinfo.Ext4);
            }
            else
            {
                ChrageInfo chargeInfo = new ChrageInfo(campinfo.Id, campinfo.Describe, campinfo.GetRewardItemList(), campinfo.CampRewardState, campinfo.TargetSystem,
                    campinfo.MainGroup, campinfo.SubGroup, campinfo.Condition, (int)campinfo.CampSubPanelType, campinfo.Ext3, campinfo.Ext4);
                chrageInfoList.Add(chargeInfo);
            }

            if (campinfo.RewardState.Equals(CampRewardState.NotReached) || campinfo.RewardState == CampRewardState.Reached)
            {
                canReward = campinfo.Id;
            }
        }

        if (chrageInfoList.Count > info.Count)
            chrageInfoList.RemoveRange(info.Count, chrageInfoList.Count - info.Count);

        sortLianXu();
    }

    private void sortLianXu()
    {
        chrageInfoList.Sort(SortRank);
    }

    /// <summary>
    /// Compares Index values as integers, and int.TryParse leaves 0 for text that does not parse,
    /// so such entries sort as 0. For example, Index "3" against "10" gives -7, which places "3"
    /// first.
    /// </summary>
    private int SortRank(ChrageInfo a, ChrageInfo b)
    {
        int A = 0, B = 0;
        int.TryParse(a.Index, out A);
        int.TryParse(b.Index, out B);
        return A - B;
    }

    /// <summary>
    /// A deleted campaign of either charge-day type closes the feature; the cached list is kept.
    /// </summary>
    private void OnActivityChange(CampTypeExtend type)
    {
        if (type == CampTypeExtend.newRechargeDay || type == CampTypeExtend.zuixinnewRechargeDay)
        {
            IsOpen = false;
            if (CloseEvent != null)
                CloseEvent();
        }
    }

    private void UpdateSystemUnlock()
    {
        SystemUnlockMgr sysMgr = Singleton<GameManager>.Instance.SystemUnLockMgr;
        sysMgr.UpdateSystemUnlockState(SystemType.NewContinueChargeDay, false, 0);
        sysMgr.UpdateSystemUnlockState(SystemType.ZuixinNewContinueChargeDay, false, 0);
    }
}
