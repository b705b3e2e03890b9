/*
 * Keeps the client's copy of the player's titles and turns server responses into events for the
 * UI. It subscribes to seven protocol messages in the constructor and drops them in Destroy. It
 * fills three MainTitle views that share the same TitleInfo objects: achievement and festival
 * titles bucketed by TagID, and an overview bucketed by TitleLevel. State and purchase responses
 * rewrite a title in all three views, track the worn title and raise the change events. Request
 * methods check unlock state, title state and currency locally before sending, while a timer
 * counts down the festival sale's remaining time.
 */
using System; using UnityEngine;
using System.Collections.Generic;

public class TitleMgr : GameSystem
{
    /// <summary>
    /// ResRecentUseTitleInfos always fills exactly this many slots.
    /// </summary>
    public const int MAX_RECENTLY_TITLE_COUNT = 8;
    /// <summary>
    /// 成就称号
    /// </summary>
    private MainTitle _achievement = new MainTitle();
    /// <summary>
    /// 节日称号
    /// </summary>
    private MainTitle _festival = new MainTitle();
    /// <summary>
    /// 第一层
    /// </summary>
    private MainTitle _overview = new MainTitle();
    //限时称号购买
    private List<SpecialTitleInfo> _canBuyTitleList = new List<SpecialTitleInfo>();
    //称号激活数量
    private List<TitleLevelInfo> _activateTitleList = new List<TitleLevelInfo>();
    //最近使用称号
    private List<int> _recentlyTitleList = new List<int>();
    /// <summary>
    /// Raised on each festival timer tick, after OverTimeLeft has been recomputed.
    /// </summary>
    public event Callback TickEvent;
    /// <summary>
    /// Raised only when HasCanActiveTitle really changes value.
    /// </summary>
    public event Callback OnCanActiveTitleStateChangeEvent;
    /// <summary>
    /// (类型 ，称号Id)
    /// </summary>
    public event Callback<TitleChangeType, int> SingleTitleChangedEvent;
    public event Callback OnFestivalChangeEvent;
    /// <summary>
    /// Raised with the title id when a state response moves a title to state 2 or higher from an
    /// old state other than CanActivate.
    /// </summary>
    public event Callback<int> OnPlayerTitleChangedEvent;
    /// <summary>
    /// Raised with the new worn id, 0 when no title is worn.
    /// </summary>
    public event Callback<int> CurWearedTitleChangeEvent;
    /// <summary>
    /// Raised by UpdateTitleAtt after a full title list, a purchase, or a state change whose old
    /// state was 1.
    /// </summary>
    public event Callback OntitleActiveChangeEvent;

    /// <summary>
    /// The single festival countdown timer; it is replaced on each festival list and cancelled in
    /// Destroy.
    /// </summary>
    private TimerEvent _timer;
    /// <summary>
    /// Absolute end of the festival sale in TimeManager.SystemTime units; _overTimeLeft is derived
    /// from it on each tick.
    /// </summary>
    private float _overTime;
    private float _overTimeLeft;
    private bool _hasCanActiveTitle;
    public CharacterAttributesMin Attributes
    {
        get { return _overview.Attributes; }
    }

    private int _curWearedTitleId;
    private int _curWearedTitleLevel;
    public int CurWearedTitleLevel
    {
        get
        {
            return _curWearedTitleLevel;
        }
    }
    public int CurWearedTitleId
    {
        get
        {
            return _curWearedTitleId;
        }
    }
    /// <summary>
    /// Only the id is compared, so passing the current id again changes neither the stored level
    /// nor fires the event; 0 is used to mean no worn title.
    /// </summary>
    public void SetCurWearedTitle(int titleId, int titleLevel)
    {
        if (_curWearedTitleId == titleId)
            return;
        _curWearedTitleId = titleId;
        _curWearedTitleLevel = titleLevel;
        if (CurWearedTitleChangeEvent != null)
            CurWearedTitleChangeEvent.Invoke(_curWearedTitleId);
    }

    public List<TitleLevelInfo> ActivateTitleList
    {
        get { return _activateTitleList; }
    }

    /// <summary>
    /// The handlers are attached here rather than in Init, so they receive messages from
    /// construction onward; Destroy detaches the same seven.
    /// </summary>
    public TitleMgr()
    {
        UnityNetWork unity = Singleton<UnityNetWork>.Instance;
        Protocol protocol = unity.Protocol;

        protocol.OnResTitleInfosMessage += ResTitleTnfos;
        protocol.OnResTitleInfoMessage += ResTitleInfo;
        protocol.OnResTitleStateMessage += ResTitleState;
        protocol.OnResFestivalTitleInfosMessage += ResFestivalTitleInfos;
        protocol.OnResBuyTitleInfoMessage += ResFestivalTitleBuyInfo;
        protocol.OnResRecentUseTitleMessage += ResRecentUseTitleInfos;
        protocol.OnResTitleLevelActivateNumMessage += ResTitleLevelActivateNum;
    }

    public override void Init()
    {
    }

    /// <summary>
    /// Resets only on the initial login; the flag is written directly, not through the property, so
    /// no change event fires. The views keep their data until the next full title list arrives.
    /// </summary>
    public override void OnLogin(bool isInit)
    {
        if (isInit == false)
            return;
        _hasCanActiveTitle = false;
        _canBuyTitleList.Clear();
        _curWearedTitleId = 0;
    }

    public override void OnStart(bool isInit)
    {
        if (isInit == false)
            return;
    }

    public override void OnLogout()
    {
    }

    public override void Destroy()
    {
        UnityNetWork unity = Singleton<UnityNetWork>.Instance;
        // Unsubscribing only happens while the UnityNetWork singleton still exists.
        if (unity != null)
        {
            Protocol protocol = unity.Protocol;

            protocol.OnResTitleInfosMessage -= ResTitleTnfos;
            protocol.OnResTitleInfoMessage -= ResTitleInfo;
            protocol.OnResTitleStateMessage -= ResTitleState;
            protocol.OnResFestivalTitleInfosMessage -= ResFestivalTitleInfos;
            protocol.OnResBuyTitleInfoMessage -= ResFestivalTitleBuyInfo;
            protocol.OnResRecentUseTitleMessage -= ResRecentUseTitleInfos;
            protocol.OnResTitleLevelActivateNumMessage -= ResTitleLevelActivateNum;
        }
        if (_timer != null)
        {
            _timer.Cancel();
            _timer = null;
        }
    }

    #region Net
    /// <summary>
    /// 获取所有称号
    /// </summary>
    private void ResTitleTnfos(Message msg)
    {
        ResTitleInfosMessage resTitleInfosMessage = msg as ResTitleInfosMessage;
        // The views are rebuilt before the can-activate check because that check reads the
        // overview buckets.
        InitTitleInfos(resTitleInfosMessage.GetInfos());
        UpdateCanActiveTitleState();
        Singleton<GameManager>.Instance.SystemUnLockMgr.UpdateSystemUnlockState(SystemType.Title, true, 0);
    }

    /// <summary>
    /// 是否有可激活的称号
    /// </summary>
    private void UpdateCanActiveTitleState()
    {
        // Going through the property setter means the event fires only when the answer differs
        // from the last one.
        HasCanActiveTitle = _overview.HasCanActiveTitle();
    }

    /// <summary>
    /// 初始化称号列表
    /// </summary>
    private void InitTitleInfos(List<TitleInfo> infolist)
    {
        // All three views are cleared first, so a full list replaces earlier data instead of
        // merging into it.
        _achievement.Clear();
        _festival.Clear();
        _overview.Clear();
        for (int i = 0, max = infolist.Count; i < max; i++)
        {
            InitMainTitleList(infolist[i]);
        }

        // Init runs only after every title has been placed, because it counts totals, sorts the
        // tabs and sums overview bonuses from the finished buckets.
        _achievement.Init(TitleMainGroup.Achievement);
        _festival.Init(TitleMainGroup.Festival);
        _overview.Init(TitleMainGroup.Overview);

        UpdateTitleAtt();
    }

    /// <summary>
    /// Achievement and festival titles go into their view keyed by TagID. A title already in the
    /// bucket is replaced in place, and the first title of a new tag also becomes that tag's tab
    /// entry. Every title is then also placed in the overview.
    /// </summary>
    private void InitMainTitleList(TitleInfo titleInfo)
    {
        TitleMainGroup mainGroup = (TitleMainGroup)titleInfo.TitleType;
        MainTitle mainTitle = null;
        switch (mainGroup)
        {
            case TitleMainGroup.Achievement:
                mainTitle = _achievement;
                break;
            case TitleMainGroup.Festival:
                mainTitle = _festival;
                break;
            case TitleMainGroup.Overview:
            default:
                break;
        }
        Dictionary<int, List<TitleInfo>> titleDic = mainTitle.titleDic;
        int lable = titleInfo.TagID;
        List<TitleInfo> titleList;
        if (titleDic.TryGetValue(lable, out titleList))
        {
            int index = FindTitleIndex(titleList, titleInfo.TitleId);
            if (index != -1)
                titleList[index] = titleInfo;
            else
                titleList.Add(titleInfo);
        }
        else
        {
            titleList = new List<TitleInfo>();
            titleList.Add(titleInfo);
            titleDic.Add(lable, titleList);
            mainTitle.subTabInfoList.Add(titleInfo);
        }
        InitOverviewList(titleInfo);
    }

    /// <summary>
    /// The overview buckets by TitleLevel and stores the same TitleInfo object as the achievement
    /// or festival view, so later state writes are seen by every view.
    /// </summary>
    private void InitOverviewList(TitleInfo info)
    {
        MainTitle _overview = this._overview;
        Dictionary<int, List<TitleInfo>> titleDic = _overview.titleDic;
        int level = info.TitleLevel;
        List<TitleInfo> list;
        if (titleDic.TryGetValue(level, out list))
        {
            int index = FindTitleIndex(list, info.TitleId);
            if (index != -1)
                list[index] = info;
            else
                list.Add(info);
        }
        else
        {
            list = new List<TitleInfo>();
            list.Add(info);
            titleDic.Add(level, list);
            _overview.subTabInfoList.Add(info);
        }
 
        // A title arriving in state 2 becomes the worn title; with several such titles, the first
        // one set wins and a repeat of its id does nothing.
        if (info.State == 2)
        {
            SetCurWearedTitle(info.TitleId, info.TitleLevel);
        }
    }

    /// <summary>
    /// Any group other than Achievement or Festival returns the overview.
    /// </summary>
    public MainTitle GetTitleMain(TitleMainGroup entranceType)
    {
        if (entranceType == TitleMainGroup.Achievement)
        {
            return _achievement;
        }
        else if (entranceType == TitleMainGroup.Festival)
        {
            return _festival;
        }
        return _overview;
    }

    /// <summary>
    /// 获取成就详情
    /// </summary>
    private void ResTitleInfo(Message msg)
    {
        ResTitleInfoMessage resTitleInfoMessage = msg as ResTitleInfoMessage;
        TitleInfo titleInfo = resTitleInfoMessage.TitleInfo;
        // The same id is updated in all three views, and the stored CurTitle and TotalRequire
        // change only when the message carries values other than -1.
        _achievement.UpdateInfo(titleInfo);
        _festival.UpdateInfo(titleInfo);
        _overview.UpdateInfo(titleInfo);
        UpdateCanActiveTitleState();
        // Only a title arriving in state 1 is announced as Activate.
        if (resTitleInfoMessage.TitleInfo.State == 1)
        {
            if (SingleTitleChangedEvent != null)
            {
                SingleTitleChangedEvent.Invoke(TitleChangeType.Activate, titleInfo.TitleId);
            }
        }
    }

    /// <summary>
    /// The overview is written first, then the achievement and festival views.
    /// </summary>
    private void UpdateTitleInfo(int id, int state)
    {
        _overview.UpdateInfo(id, state);
        _achievement.UpdateInfo(id, state);
        _festival.UpdateInfo(id, state);
    }

    /// <summary>
    /// 称号状态变化
    /// </summary>
    private void ResTitleState(Message msg)
    {
        ResChangeTitleStateMessage resChangeTitleStateMessage = msg as ResChangeTitleStateMessage;
        // A non-zero Result means the request failed; the failure is logged only in debug builds,
        // and no view or event changes.
        if (resChangeTitleStateMessage.Result != 0)
        {
            if (Global.DEBUG)
                Debug.LogWarning(string.Format("ResChangeTitleStateMessage failed :{0}", resChangeTitleStateMessage.Result));
            return;
        }
        int id = resChangeTitleStateMessage.TitleId;
        CondtionTitleStatus state = (CondtionTitleStatus)resChangeTitleStateMessage.State;
        int oldState = resChangeTitleStateMessage.OldState;
        // The previously worn title is set to 3 before the new state is applied, so if LastId
        // equals the new id, the second write wins. A LastId that no title carries changes
        // nothing, because FindTitleIndex returns -1 for it.
        UpdateTitleInfo(resChangeTitleStateMessage.LastId, 3); //上次产物
        UpdateTitleInfo(id, resChangeTitleStateMessage.State);
        UpdateCanActiveTitleState();
        // The state is read back from the overview, since the message's state has just been
        // written into the shared objects.
        TitleInfo titleInfo = GetTitleInfo(id);
        if (titleInfo != null)
        {
            // State 2 makes this the worn title; any other state clears the worn title to 0, but
            // only if this title was the worn one.
            if (titleInfo.State == 2)
            {
                //更新已装备的称号
                SetCurWearedTitle(id, titleInfo.TitleLevel);
            }
            else if (CurWearedTitleId == id)
            {
                //当前装备的称号被卸下,更新为无称号
                SetCurWearedTitle(0, 0);
            }
        }
        if (oldState == 1)
        {
            UpdateTitleAtt();
        }
        // The cast compares the numeric state; with an old state of CanActivate,
        // OnPlayerTitleChangedEvent is not raised.
        if ((int)state >= 2 && oldState != (int)CondtionTitleStatus.CanActivate)
        {
            if (OnPlayerTitleChangedEvent != null)
            {
                OnPlayerTitleChangedEvent.Invoke(id);
            }
        }
        // Listeners are told about the previous title first and then about this title, both with
        // TitleChangeType.None.
        if (resChangeTitleStateMessage.LastId != 0)
        {
            if (SingleTitleChangedEvent != null)
            {
                SingleTitleChangedEvent.Invoke(TitleChangeType.None, resChangeTitleStateMessage.LastId);
            }
        }
        if (SingleTitleChangedEvent != null)
        {
            SingleTitleChangedEvent.Invoke(TitleChangeType.None, resChangeTitleStateMessage.TitleId);
        }
    }

    private void UpdateTitleAtt()
    {
        if (OntitleActiveChangeEvent != null)
            OntitleActiveChangeEvent.Invoke();
    }

    private void ResTitleLevelActivateNum(Message msg)
    {
        ResTitleLevelActivateNumMessage message = msg as ResTitleLevelActivateNumMessage;
        // The stored list is replaced rather than refilled, so a list obtained earlier from
        // ActivateTitleList keeps the old entries.
        _activateTitleList = message.GetActivateTitleList();
    }

    /// <summary>
    /// 获取节日称号
    /// </summary>
    private void ResFestivalTitleInfos(Message msg)
    {
        ResSpecialTitleListMessage resSpecialTitleListMessage = msg as ResSpecialTitleListMessage;
        List<SpecialTitleInfo> titleList = resSpecialTitleListMessage.GetSpecialTitleList();
        // 先清理之前节日称号数据
        _canBuyTitleList.Clear();
        // 添加节日称号
        _canBuyTitleList.AddRange(titleList);

        // The sale counts as open if any title is listed or time remains; an empty list with
        // LeftTime 30 still unlocks the festival tab.
        bool isFestivalOpen = _canBuyTitleList.Count > 0 || resSpecialTitleListMessage.LeftTime > 0;
        Singleton<GameManager>.Instance.SystemUnLockMgr.UpdateSystemUnlockState(SystemType.Title, isFestivalOpen, (int)TitleSubGroup.Festival);


        UpdateInfo(resSpecialTitleListMessage.LeftTime);

        // The old timer is cancelled before a new one is added, so only one countdown ever calls
        // Tick.
        if (_timer != null)
        {
            _timer.Cancel();
            _timer = null;
        }
        // The timer is registered with TimeType.Unscaled and calls Tick.
        _timer = Singleton<TimerEventMgr>.Instance.Add(0f, Tick, 0, 0f, TimeType.Unscaled);
        if (OnFestivalChangeEvent != null)
            OnFestivalChangeEvent.Invoke();
    }

    /// <summary>
    /// 购买称号
    /// </summary>
    private void ResFestivalTitleBuyInfo(Message msg)
    {
        ResBuyTitleMessage resBuyTitlesMessage = msg as ResBuyTitleMessage;
        // A failed purchase changes nothing; the result code is logged only in debug builds.
        if (resBuyTitlesMessage.Result != 0)
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning(string.Format("ResBuyTitleMessage failed :{0}", resBuyTitlesMessage.Result));
            }
            return;
        }
        int titleId = resBuyTitlesMessage.TitleId;
        int state = resBuyTitlesMessage.State;
        // The bought state goes into all three views before the festival and single-title events
        // fire, so listeners read the new state.
        _overview.UpdateInfo(titleId, state);
        _achievement.UpdateInfo(titleId, state);
        _festival.UpdateInfo(titleId, state);
        if (OnFestivalChangeEvent != null)
            OnFestivalChangeEvent.Invoke();
        if (SingleTitleChangedEvent != null)
            SingleTitleChangedEvent.Invoke(TitleChangeType.Buy, titleId);
        UpdateTitleAtt();
    }
    #endregion

    #region Tick
    private void Tick()
    {
        UpdateLeftTime();

        if (TickEvent != null)
            TickEvent.Invoke();
    }

    private void UpdateLeftTime()
    {
        // Clamped at 0; with _overTime 100 and SystemTime 130 the value left is 0, not -30.
        _overTimeLeft = Mathf.Max(0, _overTime - Singleton<TimeManager>.Instance.SystemTime);
    }

    /// <summary>
    /// Turns a relative duration into an absolute end time; leftTime 60 at SystemTime 1000 gives
    /// _overTime 1060, and a tick at 1030 yields 30.
    /// </summary>
    public void UpdateInfo(float leftTime)
    {
        _overTime = leftTime + Singleton<TimeManager>.Instance.SystemTime;
        _overTimeLeft = leftTime;
    }

    public float OverTimeLeft
    {
        get { return _overTimeLeft; }
        // Writing here leaves _overTime alone, so the next tick recomputes the value and
        // overwrites it.
        set { _overTimeLeft = value; }
    }

    public List<SpecialTitleInfo> CanBuyTitleList
    {
        get { return _canBuyTitleList; }
    }
    #endregion

    /// <summary>
    /// Worn (2) comes first, then 3, 1 and 0, and ties are broken by TitleId. If both are worn,
    /// TitleId decides.
    /// </summary>
    public static int SortTitle(TitleInfo a, TitleInfo b)
    {
        if (a.State == 2 && b.State != 2) return -1;
        if (b.State == 2 && a.State != 2) return 1;

        // Equal states of any value fall back to TitleId; for states 1 and 3, the checks that
        // follow put 3 first.
        if (a.State == b.State) return a.TitleId.CompareTo(b.TitleId);

        if (a.State == 3 && b.State != 3) return -1;
        if (a.State != 3 && b.State == 3) return 1;

        if (a.State == 1 && b.State != 1) return -1;
        if (a.State != 1 && b.State == 1) return 1;

        if (a.State == 0 && b.State != 0) return -1;
        if (a.State != 0 && b.State == 0) return 1;

        // Reached only for two different states outside 0 to 3, which are then ordered by TitleId.
        return a.TitleId.CompareTo(b.TitleId);
    }

    /// <summary>
    /// Counts sale entries whose title is in state 0. A title listed under two price types is
    /// counted once per entry.
    /// </summary>
    private int CheckCanBuyTitleNum(List<SpecialTitleInfo> titleInfo)
    {
        int num = 0;
        for (int i = 0; i < titleInfo.Count; i++)
        {
            int id = titleInfo[i].TitleId;
            // Each title for sale is looked up in the overview view; GetTitleInfo returns null for a
            // missing id, and such titles are skipped.
            TitleInfo info = GetTitleInfo(id);
            if (info == null)
                continue;
            CondtionTitleStatus condtionTitleStatus = (CondtionTitleStatus)info.State;
            if ((int)condtionTitleStatus == 0)
            {
                num++;
            }
        }
        return num;
    }

    public bool IsCanBuy
    {
        // Recomputed on each read from the current sale list and title states.
        get { return CheckCanBuyTitleNum(_canBuyTitleList) > 0; }
    }

    #region 最近使用的称号
    private void ResRecentUseTitleInfos(Message msg)
    {
        ResRecentUseTitleMessage resRecentUseTitleMessage = msg as ResRecentUseTitleMessage;
        List<int> titles = resRecentUseTitleMessage.GetRecentUseList();
        _recentlyTitleList.Clear();
        // The list is padded with -1 up to the fixed count, and entries past it are dropped; 3
        // recent ids give those 3 followed by five -1 values.
        for (int i = 0; i < MAX_RECENTLY_TITLE_COUNT; i++)
        {
            int title = -1;
            if (i < titles.Count)
            {
                title = titles[i];
            }
            _recentlyTitleList.Add(title);
        }
    }

    public List<int> RecentlyTitleList
    {
        get { return _recentlyTitleList; }
    }
    #endregion

    /// <summary>
    /// A missing Proper is only logged, in debug builds, and returned as null to the caller.
    /// </summary>
    public CharacterAttributesMin GetAttributes(int Id)
    {
        CharacterAttributesMin ca = TitleMgr.GetTitleConfig(Id).Proper;
        if (ca == null)
        {
            if (Global.DEBUG)
            {
                Debug.LogError("TitleAttributes bind error");
            }
        }
        return ca;
    }

    public static TitleConfig GetTitleConfig(int id)
    {
        return Singleton<ConfigManager>.Instance.TitleConfig.GetConfigById(id);
    }

    public bool IsFestivalOpen
    {
        get
        {
            // Reads the unlock state that ResFestivalTitleInfos sets for the Festival subgroup.
            return Singleton<GameManager>.Instance.SystemUnLockMgr.IsSystemUnlock(
                SystemType.Title, (int)TitleSubGroup.Festival);
        }
    }

    /// <summary>
    /// Walks the overview tabs in their Init order, which sorts them by TitleLevel, scans each
    /// level bucket, and returns the TitleType of the first title in state 2. It returns
    /// Achievement when no title is worn.
    /// </summary>
    public TitleMainGroup GetMainGroup()
    {
        MainTitle mainTitle = _overview;
        var overids = mainTitle.subTabInfoList;
        for (int i = 0; i < overids.Count; i++)
        {
            int Id = overids[i].TitleLevel;
            List<TitleInfo> titleInfos;
            if (mainTitle.titleDic.TryGetValue(Id, out titleInfos))
            {
                for (int j = 0; j < titleInfos.Count; j++)
                {
                    var titleInfo = titleInfos[j];
                    if (titleInfo.State == 2)
                    {
                        TitleMainGroup mainGroup = (TitleMainGroup)titleInfo.TitleType;
                        return mainGroup;
                    }

                }
            }
        }
        return TitleMainGroup.Achievement;
    }

    public List<TitleInfo> GetOverviewTitleInfoList(int titleLevel)
    {
        List<TitleInfo> list;
        // When the level is absent the out parameter is null, so the caller gets null after a
        // debug warning and must check for it.
        if (_overview.titleDic.TryGetValue(titleLevel, out list))
        {
            return list;
        }

        if (Global.DEBUG)
        {
            Debug.LogWarning(string.Format("GetOverviewTitleInfoList failed titleLevel：{0}",
                titleLevel));
        }
        return list;
    }

    public List<TitleInfo> GetAchievementTitleInfoList(int subGroup)
    {
        List<TitleInfo> list;
        // When the tag is absent, TryGetValue leaves the list null, and that null is returned.
        if (_achievement.titleDic.TryGetValue(subGroup, out list))
        {
            return list;
        }

        if (Global.DEBUG)
        {
            Debug.LogWarning(string.Format("GetAchievementTitleInfoList failed subGroup：{0}",
                subGroup));
        }
        return list;
    }

    public List<TitleInfo> GetFestivalTitleInfoList(int subGroup)
    {
        List<TitleInfo> list;
        // Returns null, not an empty list, for an unknown tag.
        if (_festival.titleDic.TryGetValue(subGroup, out list))
        {
            return list;
        }

        if (Global.DEBUG)
        {
            Debug.LogWarning(string.Format("GetFestivalTitleInfoList failed subGroup：{0}",
                subGroup));
        }
        return list;
    }


    /// <summary>
    /// Overview and any unlisted type get an empty label; the other types get a localized string
    /// from LanUtil.
    /// </summary>
    public static string GetTitleLevel(TitleOverViewType overViewType)
    {
        string label = string.Empty;
        switch (overViewType)
        {
            case TitleOverViewType.Overview:
                label = string.Empty;
                break;
            case TitleOverViewType.Lable:
                label = LanUtil.GetLanStr(220000);
                break;
            case TitleOverViewType.Pic:
                label = LanUtil.GetLanStr(220001);
                break;
            case TitleOverViewType.Effect:
                label = LanUtil.GetLanStr(220002);
                break;
            case TitleOverViewType.Anim:
                label = LanUtil.GetLanStr(220003);
                break;
            default:
                label = string.Empty;
                break;
        }
        return label;
    }

    public static bool IsTheTitle(MainTitle mainTitle, TitleMainGroup entranceType)
    {
        return GetEntranceType(mainTitle) == entranceType;
    }

    /// <summary>
    /// Any mainGroup outside the three named groups maps to None.
    /// </summary>
    public static TitleMainGroup GetEntranceType(MainTitle mainTitle)
    {
        TitleMainGroup entranceType = mainTitle.mainGroup;
        if (entranceType == TitleMainGroup.Achievement)
        {
            return TitleMainGroup.Achievement;
        }
        else if (entranceType == TitleMainGroup.Festival)
        {
            return TitleMainGroup.Festival;
        }
        else if (entranceType == TitleMainGroup.Overview)
        {
            return TitleMainGroup.Overview;
        }
        return TitleMainGroup.None;
    }

    public TitleInfo GetTitleInfo(int id)
    {
        // Only the overview is searched, since it holds every title; the first match in bucket
        // enumeration order is returned.
        foreach (var item in _overview.titleDic)
        {
            List<TitleInfo> list = item.Value;
            int target = FindTitleIndex(list, id);
            if (target != -1)
                return list[target];
        }
        if (Global.DEBUG)
        {
            Debug.LogWarning(string.Format(" GetTitleInfoInDic failed to get TitleInfo for:{0}", id));
        }
        return null;
    }

    public SpecialTitleInfo GetBuyTitleInfo(int id, int priceType = 0)
    {
        for (int i = 0; i < _canBuyTitleList.Count; i++)
        {
            var titleInfo = _canBuyTitleList[i];
            // Both the id and the price type must match, and priceType defaults to 0.
            if (titleInfo.TitleId == id && titleInfo.PriceType == priceType)
            {
                return titleInfo;
            }
        }
        if (Global.DEBUG)
        {
            Debug.LogWarning(string.Format(" GetBuyTitleInfo failed to get TitleInfo for:{0}", id));
        }
        return null;
    }

    private WearResult CanWear(int id)
    {
        // Wearing requires the Normal title subgroup to be unlocked, while buying checks the
        // Festival subgroup.
        if (!Singleton<GameManager>.Instance.SystemUnLockMgr.IsSystemUnlock(SystemType.Title, (int)TitleSubGroup.Normal))
        {
            return WearResult.SystemLock;
        }
        TitleInfo info = this.GetTitleInfo(id);
        if (info == null)
        {
            return WearResult.TitleNotExist;
        }
        CondtionTitleStatus condtionTitleStatus = (CondtionTitleStatus)info.State;
        // Only UnActivate blocks wearing; every other state, including a title already worn,
        // passes, and the server decides.
        if (condtionTitleStatus == CondtionTitleStatus.UnActivate)
        {
            return WearResult.NotActive;
        }
        else if (condtionTitleStatus == CondtionTitleStatus.Discharge)
        {
            return WearResult.Success;
        }
        else
        {
            return WearResult.Success;
        }
    }


    public WearResult ReqChangeTitleState(int id)
    {
        // Nothing is sent unless the local check passes; Success means only that the request went
        // out, and the actual change arrives in ResTitleState.
        WearResult wearResult = CanWear(id);
        if (wearResult != WearResult.Success)
        {
            return wearResult;
        }
        ReqChangeTitleStateMessage reqChangeTitleStateMessage = new ReqChangeTitleStateMessage();
        reqChangeTitleStateMessage.TitleId = id;
        Singleton<UnityNetWork>.Instance.SendMessage(reqChangeTitleStateMessage);
        return wearResult;
    }

    /// <summary>
    /// The out parameter is set on every path, null when the system is locked or the title is not
    /// on sale.
    /// </summary>
    private BuyTitleResult CanBuy(int id, int priceType, out SpecialTitleInfo info)
    {
        GameManager gameManager = Singleton<GameManager>.Instance;
        if (!gameManager.SystemUnLockMgr.IsSystemUnlock(SystemType.Title, (int)TitleSubGroup.Festival))
        {
            info = null;
            return BuyTitleResult.SystemLocked;
        }
        SpecialTitleInfo titleInfo = GetBuyTitleInfo(id, priceType);
        if (titleInfo == null)
        {
            info = titleInfo;
            return BuyTitleResult.NotSell;
        }
        // The Rmb price type skips the Soul balance check, because it is paid through recharge.
        if (titleInfo.PriceType == (byte)BuyTitleType.Rmb)
        {
            info = titleInfo;
            return BuyTitleResult.Success;
        } else if (gameManager.MainPlayer.PlayerInfo.Soul < titleInfo.Price)
        {
            info = titleInfo;
            return BuyTitleResult.SoulNotEnough;
        }
        info = titleInfo;
        return BuyTitleResult.Success;
    }


    public BuyTitleResult ReqBuyFestivalTitle(int id, int priceType)
    {
        SpecialTitleInfo titleInfo1 = null;
        BuyTitleResult result = CanBuy(id, priceType, out titleInfo1);

        if (result != BuyTitleResult.Success)
            return result;

        // Only PriceType 2 is sent as ReqBuyTitleMessage; every other price type goes to the
        // recharge purchase by CommodityId. Either way, Success is returned before the server
        // answers.
        bool isRmb = titleInfo1.PriceType != 2;
        if (isRmb)
        {
            Singleton<GameManager>.Instance.RechargeMgr.ReqPurchaseCommodity(titleInfo1.CommodityId);
            return result;
        }

        ReqBuyTitleMessage reqBuyFestivalTitleMessage = new ReqBuyTitleMessage();
        reqBuyFestivalTitleMessage.TitleId = id;
        reqBuyFestivalTitleMessage.PriceType = priceType;
        Singleton<UnityNetWork>.Instance.SendMessage(reqBuyFestivalTitleMessage);

        return result;
    }

    public bool HasCanActiveTitle
    {
        get { return _hasCanActiveTitle; }
        private set
        {
            if (_hasCanActiveTitle == value)
                return;

            _hasCanActiveTitle = value;
            if (OnCanActiveTitleStateChangeEvent != null)
                OnCanActiveTitleStateChangeEvent.Invoke();
        }
    }

    /// <summary>
    /// 在特定list中寻找特定的title
    /// </summary>
    public static int FindTitleIndex(List<TitleInfo> list, int id)
    {
        TitleInfo info = null;
        for (int i = 0; i < list.Count; i++)
        {
            info = list[i];
            if (info.TitleId == id)
                return i;
        }
        return -1;
    }
}
