/*
 * Tracks which girls the player has met, which can be met or dated right now, and which have an
 * outfit ready to activate, and sends the matching requests to the server. Other managers' events
 * (hot spring, shop, cook, characters, arena, levels, gold, items) feed progress counters through
 * UpdataMeetStatus into GirlMeetStatusList, indexed by GirlMeetType. Once the system is unlocked,
 * those counters are checked against every girl config to fill the shared _canInteractGirlsList.
 * Server replies (ResGirlInfo, ResGirlSingleInfo, ResGirlDate, ResFastDateGirl, ResGirlDayRefresh)
 * update the met lists and rerun the dating and fashion checks, while a timer counts down dating
 * cooldowns. No meet or dating check does anything until OnUpdateLevelRecord sets _isSystemUnlock,
 * and Destroy must run to drop every subscription and the timer.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 女孩管理类
/// </summary>
public class GirlMgr : GameSystem
{
    #region 自定义结构
    /// <summary>
    /// 女孩见面条件
    /// </summary>
    public struct GirlMeetStatus
    {
        /// <summary>
        /// desc is the localized label shown for the condition; value is the player's current
        /// progress for that condition type, which ValidataMeetGirl compares against each girl's
        /// required count.
        /// </summary>
        public string desc;   // 描述
        public int value;     // 条件参数

        /// <summary>
        /// Plain field copy; entries are replaced whole in GirlMeetStatusList because the struct is
        /// copied on every read from the list.
        /// </summary>
        public GirlMeetStatus(string desc, int value)
        {
            this.desc = desc;
            this.value = value;
        }
    }


    /// <summary>
    /// Pairs a girl's fashion id with a shop item id; in the constructor's table both numbers are
    /// equal for every girl.
    /// </summary>
    private class GirlFashionInfo
    {
        public int FashionId;
        public int ItemId;

        /// <summary>
        /// Stores the two ids as given, with no lookup or validation.
        /// </summary>
        public GirlFashionInfo(int fid, int itemid)
        {
            this.FashionId = fid;
            this.ItemId = itemid;
        }
    }

    #endregion

    #region 自定义枚举
    /// <summary>
    /// 交互类型
    /// </summary>
    public enum InteractType
    {
        /// <summary>
        /// Meet marks unmet girls entering or leaving the can-interact list; Dating marks met girls
        /// doing so, and is also raised after each date result.
        /// </summary>
        Meet,       // 见面
        Dating,     // 约会
    }

    /// <summary>
    /// 女孩见面条件类型
    /// </summary>
    public enum GirlMeetType
    {
        /// <summary>
        /// These values double as indexes into GirlMeetStatusList, whose getter adds one entry per
        /// value in exactly this order, so a new type needs a new entry at the same position. All
        /// is only a wildcard for CheckMeetStatus and never a girl's real condition.
        /// </summary>
        All = 0,                // 全部条件
        HotSpring = 1,          // 温泉次数
        Shop = 2,               // 普元商店消费次数
        CharacterStage = 3,     // 角色升级次数
        Cook = 4,               // 食神之厨吃饭的次数
        ContinuousLogin = 5,    // 连续登录天数
        /// <summary>
        /// Rank is better when lower, so ValidataMeetGirl tests this one with &lt;= instead of
        /// &gt;=.
        /// </summary>
        ArenaRank = 6,          // 荒野战力排名
        /// <summary>
        /// Character and Level are evaluated live in ValidataMeetGirl; the stored value for them is
        /// only written as 0 to trigger a recheck.
        /// </summary>
        Character = 7,          // 角色解锁
        Level = 8,              // 关卡解锁
        /// <summary>
        /// Has no entry in GirlMeetStatusList and is not used as an index.
        /// </summary>
        MaxCount
    }

    /// <summary>
    /// 与女友约会
    /// </summary>
    public enum DatingCostState
    {
        /// <summary>
        /// Both the required item count and the required gold are held.
        /// </summary>
        Success,        // 条件满足
        NoItem,         // 约会道具不够
        NoGold,         // 约会金币不够
        /// <summary>
        /// Returned when no girl config exists for the id.
        /// </summary>
        Invalid,
    }
    #endregion

    /// <summary>
    /// 女友见面状态
    /// </summary>
    private List<GirlMeetStatus> _girlMeetStatus = new List<GirlMeetStatus>();
    /// <summary>
    /// 已经见面的女孩列表
    /// </summary>
    private List<GirlEntity> _metGirlList = new List<GirlEntity>();
    /// <summary>
    /// 已经见面的女孩Id列表
    /// </summary>
    private List<int> _metGirlIdList = new List<int>();
    /// <summary>
    /// 可以交互的女孩列表
    /// </summary>
    private List<int> _canInteractGirlsList = new List<int>();
    /// <summary>
    /// 可以激活新装扮的女孩列表
    /// </summary>
    private List<int> _canActivateFashionGirlList = new List<int>();
    /// <summary>
    /// 当前选中的女孩Id
    /// </summary>
    private int _curSelectGirlId;
    /// <summary>
    /// 连续登录次数
    /// </summary>
    private int _continuousLoginCount;
    /// <summary>
    /// 女孩系统是否已经开启
    /// </summary>
    private bool _isSystemUnlock;

    /// <summary>
    /// 快速约会奖励列表
    /// </summary>
    private List<MopReward> _fastDatingRewardList = new List<MopReward>();

    /// <summary>
    /// 快速约会有奖励的女孩ID列表
    /// </summary>
    private List<int> _fastHasDatingRewardGirlIdList = new List<int>();

    /// <summary>
    /// Kept so Destroy can cancel the cooldown tick; without that the timer would keep calling back
    /// into a destroyed manager.
    /// </summary>
    private TimerEvent _timerEvent;

    /// <summary>
    /// Builds the fashion table, subscribes to every source of data, then starts the cooldown
    /// timer, so the manager reacts to login messages that arrive after construction.
    /// </summary>
    public GirlMgr()
    {
        // Keyed by girl id 1 through 20; ids outside this range make GetGirlTrueFashionId and
        // GirlNomalItemId return -1 and are left alone by ResetGirlsFashionId.
        this.girlsFashionDic = new System.Collections.Generic.Dictionary<int, GirlMgr.GirlFashionInfo>()
		{
			{ 1 , new GirlMgr.GirlFashionInfo(1101,1101) },
			{ 2 , new GirlMgr.GirlFashionInfo(1121,1121) },
			{ 3 , new GirlMgr.GirlFashionInfo(1141,1141) },
			{ 4 , new GirlMgr.GirlFashionInfo(1161,1161) },
			{ 5 , new GirlMgr.GirlFashionInfo(1181,1181) },
			{ 6 , new GirlMgr.GirlFashionInfo(1201,1201) },
			{ 7 , new GirlMgr.GirlFashionInfo(1223,1223) },
			{ 8 , new GirlMgr.GirlFashionInfo(1241,1241) },
			{ 9 , new GirlMgr.GirlFashionInfo(1261,1261) },
			{ 10 , new GirlMgr.GirlFashionInfo(1281,1281) },
			{ 11 , new GirlMgr.GirlFashionInfo(1301,1301) },
			{ 12 , new GirlMgr.GirlFashionInfo(1323,1323) },
			{ 13 , new GirlMgr.GirlFashionInfo(1341,1341) },
			{ 14 , new GirlMgr.GirlFashionInfo(1363,1363) },
			{ 15 , new GirlMgr.GirlFashionInfo(1383,1383) },
			{ 16 , new GirlMgr.GirlFashionInfo(1395,1395) },
			{ 17 , new GirlMgr.GirlFashionInfo(1405,1405) },
			{ 18 , new GirlMgr.GirlFashionInfo(1411,1411) },
			{ 19 , new GirlMgr.GirlFashionInfo(1421,1421) },
			{ 20 , new GirlMgr.GirlFashionInfo(1431,1431) }
		};

        SubscribeEvent();

        // UpdateGirlDatingCD is driven by this timer on unscaled time, so cooldowns keep counting
        // regardless of the game's time scale.
        _timerEvent = TimerEventMgr.Instance.Add(1.0f, UpdateGirlDatingCD, 0, 1.0f, TimeType.Unscaled);
    }

    #region Properties
    /// <summary>
    /// 当前女孩见面条件状态
    /// </summary>
    public List<GirlMeetStatus> GirlMeetStatusList
    {
        get
        {
            // Built lazily on first read with nine entries, All through Level, so
            // (int)GirlMeetType indexes straight into it; ClearMeetConditionStatus zeroes values
            // but keeps the entries, so this runs only once.
            if (_girlMeetStatus.Count == 0)
            {
                // The All slot is a placeholder with an empty label and is never compared.
                _girlMeetStatus.Add(new GirlMeetStatus(string.Empty, 0));                       // All
                _girlMeetStatus.Add(new GirlMeetStatus(LanUtil.GetLanStr(2615), 0));            // HotSpring
                _girlMeetStatus.Add(new GirlMeetStatus(LanUtil.GetLanStr(2616), 0));            // Shop
                _girlMeetStatus.Add(new GirlMeetStatus(LanUtil.GetLanStr(2617), 0));            // CharacterStage
                _girlMeetStatus.Add(new GirlMeetStatus(LanUtil.GetLanStr(2618), 0));            // Cook
                _girlMeetStatus.Add(new GirlMeetStatus(LanUtil.GetLanStr(2619), 0));            // ContinuousLogin
                _girlMeetStatus.Add(new GirlMeetStatus(LanUtil.GetLanStr(2620), 0));            // ArenaRank
                _girlMeetStatus.Add(new GirlMeetStatus(LanUtil.GetLanStr(2621), 0));            // Character
                _girlMeetStatus.Add(new GirlMeetStatus(LanUtil.GetLanStr(2627), 0));            // Level
            }
            // Returns the live list itself, so any change a caller makes alters the manager's
            // stored progress.
            return _girlMeetStatus;
        }
    }

    /// <summary>
    /// 连续登录次数
    /// </summary>
    public int ContinuousLoginCount
    {
        get { return _continuousLoginCount; }
    }

    /// <summary>
    /// 快速约会奖励列表
    /// </summary>
    public List<MopReward> FastDatingRewardList
    {
        // ResFastDateGirl replaces this list with a new one, so a caller holding an earlier
        // reference keeps seeing the old rewards.
        get { return _fastDatingRewardList; }
    }

    /// <summary>
    /// 快速约会奖励女孩ID列表
    /// </summary>
    public List<int> FastHasDatingRewardGirlIdList
    {
        // Also replaced wholesale by ResFastDateGirl rather than edited in place.
        get { return _fastHasDatingRewardGirlIdList; }
    }


    /// <summary>
    /// 是否有快速约会奖励
    /// </summary>
    public bool HasFastDatingReward
    {
        // True from a fast-date reply with rewards until the next full login clears the list.
        get { return _fastDatingRewardList.Count > 0; }
    }

    /// <summary>
    /// 当前选中的女孩Id
    /// </summary>
    public int SelectGirlId
    {
        get { return _curSelectGirlId; }
        set
        {
            // Setting the same id again is ignored so listeners are not notified twice.
            if (_curSelectGirlId == value)
            {
                return;
            }

            _curSelectGirlId = value;

            // Selecting 0 clears the selection silently; only a real girl id fires
            // OnGirlSelectChangeEvent.
            if (_curSelectGirlId != 0 && null != OnGirlSelectChangeEvent)
            {
                OnGirlSelectChangeEvent();
            }
        }
    }

    /// <summary>
    /// 已经见面的女孩
    /// </summary>
    public List<GirlEntity> MetGirlList
    {
        get { return _metGirlList; }
    }

    /// <summary>
    /// 已经见面的女孩Id列表
    /// </summary>
    public List<int> MetGirlIdList
    {
        get { return _metGirlIdList; }
    }

    /// <summary>
    /// 今日女友是否约会完
    /// </summary>
    /// <returns></returns>
    public bool IsDatingAllToday()
    {
        // Returns false as soon as any met girl still has dating times; with no met girls at all
        // the answer is true.
        for (int i = 0; i < _metGirlList.Count; i++)
        {
            if (_metGirlList[i].HasDatingTimes)
            {
                return false;
            }
        }
        return true;
    }


    /// <summary>
    /// 可以交互的女孩列表
    /// </summary>
    public List<int> CanInteractGirlsList
    {
        get { return _canInteractGirlsList; }
    }

    /// <summary>
    /// 是否有可以交互的女孩
    /// </summary>
    public bool HasCanInteractGirl
    {
        get { return _canInteractGirlsList.Count > 0; }
    }

    /// <summary>
    /// 是否有新装扮激活
    /// </summary>
    public bool HasNewFashion
    {
        // Filled and emptied by the two CheckFashionStatus overloads.
        get { return _canActivateFashionGirlList.Count > 0; }

    }

    public bool IsSystemUnlock
    {
        get { return _isSystemUnlock; }
    }

    /// <summary>
    /// 特权卡是否激活
    /// </summary>
    public bool CanFastDatingGirl
    {
        // Fast dating depends only on the privilege card from MonthCardMgr; ReqFastDate adds the
        // unlock and count checks.
        get { return GameManager.Instance.MonthCardMgr.HasPrivilegeCard; }
    }

    /// <summary>
    /// 可约会女孩数量
    /// </summary>
    public int CanDatingGirlCount
    {
        get
        {
            // Counts only ids that are also met girls, so unmet girls waiting to be met are
            // excluded. Example: can-interact {3,5,8} with met {3,8} gives 2.
            if (_canInteractGirlsList.Count == 0)
            {
                return 0;
            }
            int count = 0;
            for (int i = 0; i < _canInteractGirlsList.Count; ++i)
            {
                int guilassId = _canInteractGirlsList[i];
                if (_metGirlIdList.Contains(guilassId))
                {
                    ++count;
                }
            }
            return count;
        }
    }
    #endregion

    #region EventCallback

    /// <summary>
    /// 初始化女孩信息，可能包含见面状态判定，可能包含解锁装扮提示
    /// </summary>
    public event Callback OnInitGirlInfoEvent;

    /// <summary>
    /// 女孩关系改变
    /// </summary>
    public event Callback<InteractType, int> OnInteractEvent;

    /// <summary>
    /// 女孩见面条件发生改变
    /// </summary>
    public event Callback OnMeetConditionChangeEvent;
    /// <summary>
    /// 女孩约会条件发生改变
    /// </summary>
    public event Callback OnDatingConditonChangeEvent;

    /// <summary>
    /// 新装扮激活 参数需要激活的装扮id和女孩id
    /// </summary>
    public event Callback<int, int> OnActivateNewFashionEvent;

    /// <summary>
    /// 女孩装扮改变
    /// </summary>
    public event Callback<int, int> OnFashionChangeEvent;

    /// <summary>
    /// 女孩中是否有见面或者约会的女孩
    /// </summary>
    public event Callback<InteractType> OnCanInteractListChangedEvent;

    /// <summary>
    /// 女孩中是否有新装扮可以激活
    /// </summary>
    public event Callback OnNewFashionListChangedEvent;

    /// <summary>
    /// 当前选中女孩
    /// </summary>
    public event Callback OnGirlSelectChangeEvent;

    /// <summary>
    /// 交互POP中的女孩列表约会Cd时间刷新
    /// </summary>
    public event Callback OnDatingCDChangeEvent;

    /// <summary>
    /// 约会奖励
    /// </summary>
    public event Callback<List<ItemInfo>> OnDatingRewardEvent;

    /// <summary>
    /// 快速约会
    /// </summary>
    public event Callback FastDatingEvent;
    #endregion

    #region Life Cycle

    /// <summary>
    /// Must be called when the manager goes away, or the protocol and manager events keep
    /// references to it and the timer keeps ticking.
    /// </summary>
    public override void Destroy()
    {
        UnsubscribeEvent();
        if (_timerEvent != null)
        {
            _timerEvent.Cancel();
            _timerEvent = null;
        }
    }

    #endregion

    #region Event Handle

    private void SubscribeEvent()
    {
        // Server responses routed to this manager; each handler casts the message to its expected
        // type.
        Protocol protocol = UnityNetWork.Instance.Protocol;
        protocol.OnResGirlInfoMessage += ResGirlInfo;
        protocol.OnResGirlDayRefreshMessage += ResGirlDayRefresh;
        protocol.OnResGirlDateMessage += ResGirlDate;
        protocol.OnResGirlSingleInfoMessage += ResGirlSingleInfo;
        protocol.OnResContinuousLoginMessage += ResContinuousLogin;
        protocol.OnResRewardResultMessage += ResRewardResult;
        protocol.OnResFastDateGirlMessage += ResFastDateGirl;

        // Game-side events that move meet conditions, gold and item counts, and level progress.
        GameManager manager = GameManager.Instance;
        manager.ArenaMgr.OnArenaInfoChangedEvent += OnArenaRankChanged;
        manager.MainPlayer.OnCharacterListReceivedEvent += OnCharacterListReceived;
        manager.MainPlayer.OnCharacterInfoChangedEvent += OnCharacterInfoChanged;
        manager.MainPlayer.OnPlayerAttributeChangedEvent += OnMainPlayerPropertyChange;
        manager.HotSpringMgr.OnTotalTakeBathTimesChangedEvent += OnTotalTakeBathTimesChanged;
        manager.Shop.OnPuyuanShoppingTimesChangeEvent += OnPuyuanShoppingTimesChange;
        manager.CookMgr.OnEatFoodTotalTimesChangeEvent += OnEatFoodTotalTimesChange;
        manager.ItemMgr.OnItemInfoChangedEvent += OnItemChanged;
        manager.Mission.OnLevelRecordChangedEvent += OnUpdateLevelRecord;
    }

    private void UnsubscribeEvent()
    {
        // Singletons may already be torn down during shutdown, so each is null-checked before
        // removing handlers.
        UnityNetWork unityWk = UnityNetWork.Instance;
        if (null != unityWk)
        {
            Protocol protocol = unityWk.Protocol;
            protocol.OnResGirlInfoMessage -= ResGirlInfo;
            protocol.OnResGirlDayRefreshMessage -= ResGirlDayRefresh;
            protocol.OnResGirlDateMessage -= ResGirlDate;
            protocol.OnResGirlSingleInfoMessage -= ResGirlSingleInfo;
            protocol.OnResContinuousLoginMessage -= ResContinuousLogin;
            protocol.OnResRewardResultMessage -= ResRewardResult;
            protocol.OnResFastDateGirlMessage -= ResFastDateGirl;
        }

        GameManager manager = GameManager.Instance;
        if (null != manager)
        {
            manager.ArenaMgr.OnArenaInfoChangedEvent -= OnArenaRankChanged;
            manager.MainPlayer.OnCharacterListReceivedEvent -= OnCharacterListReceived;
            manager.MainPlayer.OnCharacterInfoChangedEvent -= OnCharacterInfoChanged;
            manager.MainPlayer.OnPlayerAttributeChangedEvent -= OnMainPlayerPropertyChange;
            manager.HotSpringMgr.OnTotalTakeBathTimesChangedEvent -= OnTotalTakeBathTimesChanged;
            manager.Shop.OnPuyuanShoppingTimesChangeEvent -= OnPuyuanShoppingTimesChange;
            manager.CookMgr.OnEatFoodTotalTimesChangeEvent -= OnEatFoodTotalTimesChange;
            manager.ItemMgr.OnItemInfoChangedEvent -= OnItemChanged;
            manager.Mission.OnLevelRecordChangedEvent -= OnUpdateLevelRecord;
        }
    }

    /// <summary>
    /// 账号登录回调
    /// </summary>
    public override void OnLogin(bool isInit)
    {
        // Only a full initial login resets state; a non-initial call keeps all lists and counters.
        if (!isInit)
        {
            return;
        }

        // Empties everything the server will resend, so ResGirlInfo can append onto empty lists.
        ClearMetGirlList();
        ClearCanInteractGirlsList();
        ClearMeetConditionStatus();
        _continuousLoginCount = 0;
        _fastDatingRewardList.Clear();
    }

    /// <summary>
    /// 清空已见面女孩列表
    /// </summary>
    private void ClearMetGirlList()
    {
        _metGirlList.Clear();
        _metGirlIdList.Clear();
    }

    /// <summary>
    /// 清空可交互女孩列表
    /// </summary>
    private void ClearCanInteractGirlsList()
    {
        _canInteractGirlsList.Clear();
        _canActivateFashionGirlList.Clear();
    }


    /// <summary>
    /// 初始化女孩见面条件
    /// </summary>
    private void ClearMeetConditionStatus()
    {
        // Reading through the property guarantees the nine entries exist before they are zeroed.
        List<GirlMeetStatus> _meetStatus = GirlMeetStatusList;
        for (int i = 0; i < _meetStatus.Count; i++)
        {
            GirlMeetStatus status = _meetStatus[i];
            // The list indexer returns a copy of the struct, so the zeroed copy has to be written
            // back or nothing changes.
            status.value = 0;
            _meetStatus[i] = status;
        }
    }

    /// <summary>
    /// 游戏初始化完毕后的回调
    /// </summary>
    public override void OnStart(bool isInit)
    {
        if (!isInit)
        {
            return;
        }

        // Re-derived just below from level progress, so the system starts locked on each initial
        // start.
        _isSystemUnlock = false;

        OnUpdateLevelRecord();
    }


    #endregion

    #region Condition Status Handler

    /// <summary>
    /// 初始化角色列表
    /// </summary>
    private void OnCharacterListReceived()
    {
        // Sums the stages each unlocked character has gained beyond its starting rank. Example:
        // stage 5 from start 3 and stage 2 from start 2 gives 2 + 0 = 2.
        int characterCount = 0;
        List<Character> characters = GameManager.Instance.MainPlayer.CharacterList;
        ConfigManager configMgr = ConfigManager.Instance;
        for (int i = 0; i < characters.Count; i++)
        {
            Character character = characters[i];
            if (character.IsUnlocked)
            {
                // The config is read without a null check, so every unlocked character is expected
                // to have one.
                CharacterConfig config = configMgr.Character.GetConfigById(character.Info.CharId);
                characterCount += character.Info.StageLevel - config.StartRank;
            }
        }

        UpdataMeetStatus(GirlMeetType.CharacterStage, characterCount);
    }

    private void OnEatFoodTotalTimesChange()
    {
        // Pushes the cook manager's running total as the Cook progress.
        UpdataMeetStatus(GirlMeetType.Cook, GameManager.Instance.CookMgr.EatFoodTotalTimes);
    }


    private void OnPuyuanShoppingTimesChange(int count)
    {
        // The shop event passes the new total directly.
        UpdataMeetStatus(GirlMeetType.Shop, count);
    }

    private void OnTotalTakeBathTimesChanged()
    {
        HotSpringMgr mgr = GameManager.Instance.HotSpringMgr;
        // Reads the hot spring manager's running total rather than a delta.
        UpdataMeetStatus(GirlMeetType.HotSpring, mgr.TotalTakeBathTimes);
    }

    private void OnCharacterInfoChanged(Character chartracter, CharacterChangedType type)
    {
        // A stage-up adds one to the stored count instead of recounting the whole character list
        // as OnCharacterListReceived does.
        if (type == CharacterChangedType.StageUp)
        {
            GirlMeetType meetType = GirlMeetType.CharacterStage;
            List<GirlMeetStatus> meetStatus = GirlMeetStatusList;
            GirlMeetStatus status = meetStatus[(int)meetType];
            UpdataMeetStatus(meetType, status.value + 1);
        }
        else if (type == CharacterChangedType.Unlock)
        {
            // The Character condition is checked live, so 0 is written only to trigger a recheck.
            UpdataMeetStatus(GirlMeetType.Character, 0);
        }

    }

    private void OnUpdateLevelRecord()
    {
        GameManager gameMgr = GameManager.Instance;
        // 如果当前处于关卡内部，就退出
        if (gameMgr.CurGameState != GameState.Start)
        {
            // Meet and unlock checks are skipped while the game state is anything other than
            // Start.
            return;
        }
        // Level progress is also read live in ValidataMeetGirl; this write just triggers the
        // recheck.
        UpdataMeetStatus(GirlMeetType.Level, 0);

        // 检查是否该系统是否已经解锁
        if (!_isSystemUnlock)
        {
            // Girl setting entry 1 supplies the level needed; it is compared with the last cleared
            // level id on Normal difficulty.
            GirlSetting setting = ConfigManager.Instance.GirlSetting.GetConfigById(1);
            int maxLevelId = gameMgr.Mission.GetLastLevelDifficultId(LevelDifficulty.Normal);
            if (maxLevelId >= setting.NeedLevel)
            {
                // Stays true until the next initial OnStart, so the block runs once per session.
                _isSystemUnlock = true;
                gameMgr.SystemUnLockMgr.UpdateSystemUnlockState(SystemType.Girls, true, 0);
                // Full meet, dating and fashion passes are needed here because every check
                // returned early while the system was locked.
                CheckMeetStatus(GirlMeetType.All);
                CheckDatingStatus();
                CheckFashionStatus();
            }
        }
    }

    private void OnArenaRankChanged(ArenaMgr.ArenaInfoType infoType)
    {
        // Only the player's own arena info matters; other arena updates are ignored.
        if (infoType != ArenaMgr.ArenaInfoType.PlayerArenaInfo)
        {
            return;
        }
        ArenaMgr mgr = GameManager.Instance.ArenaMgr;
        // BestRank feeds the ArenaRank condition, where lower is better.
        UpdataMeetStatus(GirlMeetType.ArenaRank, mgr.SelfArenaInfo.BestRank);
    }

    /// <summary>
    /// 角色属性发生改变
    /// </summary>
    /// <param name="attributeType"></param>
    /// <param name="changeValue"></param>
    private void OnMainPlayerPropertyChange(PlayerAttributeType attributeType, int changeValue)
    {
        // Only gold changes affect dating, since IsCanDatingGirl needs config.NeedMoney gold;
        // other attributes are ignored.
        if (attributeType == PlayerAttributeType.Gold)
        {
            CheckDatingStatus();
            if (null != OnDatingConditonChangeEvent)
            {
                OnDatingConditonChangeEvent();
            }
        }
    }

    private void OnItemChanged(ItemInfo info, int oldCount)
    {
        // Items with no config, or of any type other than Dating or GirlFashion, return before
        // anything is checked.
        ItemConfig config = ConfigManager.Instance.Item.GetConfigById(info.ItemId);
        if (config == null)
        {
            return;
        }
        bool isDatingItemChanged = (config.ItemType == (int)ItemType.Dating);
        bool isFashionItemChanged = (config.ItemType == (int)ItemType.GirlFashion);
        if (!isDatingItemChanged && !isFashionItemChanged)
        {
            return;
        }

        // Dating items affect whether met girls can be dated; fashion items affect whether an
        // outfit can be activated.
        if (isDatingItemChanged)
        {
            CheckDatingStatus();
        }
        else if (isFashionItemChanged)
        {
            CheckFashionStatus();
        }

        // Fires after either kind of item change, not only dating items.
        if (null != OnDatingConditonChangeEvent)
        {
            OnDatingConditonChangeEvent();
        }
    }
    #endregion

    #region Member Function

    /// <summary>
    /// 是否可以见面
    /// </summary>
    public bool IsCanInteract(int girlId)
    {
        // Covers both unmet girls ready to meet and met girls ready to date.
        return _canInteractGirlsList.Contains(girlId);
    }

    /// <summary>
    /// 根据Id查询已经见面女孩信息
    /// </summary>
    public GirlEntity GetGirlInfoById(int girlId)
    {
        // Same lookup as FindGirlInfoById, but logs a warning in debug builds when the girl is not
        // met.
        GirlEntity info = FindGirlInfoById(girlId);

        if (info == null && Global.DEBUG)
        {
            Debug.LogWarning("Failed to get girl info: " + girlId);
        }

        return info;
    }

    /// <summary>
    /// 查询女孩配置信息是否存在
    /// </summary>
    public GirlEntity FindGirlInfoById(int girlId)
    {
        // Linear search of met girls by GirlId; null means the girl has not been met.
        GirlEntity info = null;
        for (int i = 0; i < _metGirlList.Count; i++)
        {
            GirlEntity item = _metGirlList[i];
            if (item.Info.GirlId == girlId)
            {
                info = item;
                break;
            }
        }

        return info;
    }

    /// <summary>
    /// 查询女孩是否已见面
    /// </summary>
    public bool IsMetGirl(int girlId)
    {
        // Uses the id list, kept in step with _metGirlList by every code path that adds a girl.
        return _metGirlIdList.Contains(girlId);
    }

    /// <summary>
    /// 更新成功见面条件状态
    /// </summary>
    private void UpdataMeetStatus(GirlMeetType meetType, int value)
    {
        // The counter is stored even while the system is locked, so progress is already current at
        // unlock.
        List<GirlMeetStatus> meetStatu = GirlMeetStatusList;
        GirlMeetStatus status = meetStatu[(int)meetType];
        status.value = value;
        meetStatu[(int)meetType] = status;

        // 系统还未解锁，直接退出
        if (!_isSystemUnlock)
        {
            return;
        }

        // Only girls whose condition uses this type are rechecked.
        CheckMeetStatus(meetType);

        // Fires whenever a counter changes after unlock, even if no girl entered or left the list.
        if (null != OnMeetConditionChangeEvent)
        {
            OnMeetConditionChangeEvent();
        }
    }

    /// <summary>
    /// 检查女孩见面条件
    /// </summary>
    private bool CheckMeetStatus(GirlMeetType meetType)
    {
        if (!_isSystemUnlock)
        {
            return false;
        }

        bool hasChanged = false;    // 本次检查是否造成女孩列表变动
        // Walks every girl config, filters by condition type unless All is given, and skips met
        // girls.
        List<GirlConfig> configs = ConfigManager.Instance.GirlConfig.ConfigList;
        for (int i = 0; i < configs.Count; i++)
        {
            GirlConfig config = configs[i];
            AcquireCondition condition = config.Condition;
            GirlMeetType type = (GirlMeetType)condition.type;
            if (meetType != GirlMeetType.All && meetType != type)
            {
                continue;
            }

            int girlId = config.Id;
            // 若已经见面则跳过
            if (IsMetGirl(girlId))
            {
                continue;
            }

            // Syncs membership both ways: a girl that now qualifies is added and one that no
            // longer does is removed; hasChanged records either.
            bool containInteractGirl = _canInteractGirlsList.Contains(girlId);
            bool isMeetCondition = ValidataMeetGirl(girlId);
            if (isMeetCondition && !containInteractGirl)    // 满足见面条件并且list列表中不存在
            {
                hasChanged = true;
                _canInteractGirlsList.Add(girlId);
            }
            else if (!isMeetCondition && containInteractGirl)   // 不满足见面条件并且list列表中存在
            {
                hasChanged = true;
                _canInteractGirlsList.Remove(girlId);
            }
        }

        // Listeners hear about meet-list changes only when membership actually changed.
        if (hasChanged && null != OnCanInteractListChangedEvent)
        {
            OnCanInteractListChangedEvent(InteractType.Meet);
        }

        return hasChanged;
    }

    /// <summary>
    /// 检验与女孩见面条件是否满足
    /// </summary>
    public bool ValidataMeetGirl(int girlId)
    {
        // Unknown or already met girls can never be met again.
        GirlConfig config = GetGirlConfig(girlId);
        if (config == null)
        {
            return false;
        }

        if (IsMetGirl(girlId))
        {
            return false;
        }

        AcquireCondition condition = config.Condition;
        GirlMeetType meetType = (GirlMeetType)condition.type;
        int needValue = condition.count;
        GameManager gameMgr = GameManager.Instance;
        bool reachCondition = false;
        // needValue is a character id here, and the condition holds once that character is
        // unlocked.
        if (meetType == GirlMeetType.Character)     // 角色解锁特殊判定
        {
            reachCondition = gameMgr.MainPlayer.IsCharacterUnlocked(needValue);
        }
        else if (meetType == GirlMeetType.Level)    // 关卡解锁特殊判定
        {
            // needValue is a level id; its difficulty is derived from it, and the condition holds
            // once the last cleared id of that difficulty reaches it.
            LevelDifficulty levelDifficult = LevelDifficultyConfigs.GetLevelDifficulty(needValue);
            int curLevelDifficultId = gameMgr.Mission.GetLastLevelDifficultId(levelDifficult);
            reachCondition = curLevelDifficultId >= needValue;
        }
        else
        {
            List<GirlMeetStatus> meetStatu = GirlMeetStatusList;
            GirlMeetStatus status = meetStatu[(int)meetType];
            if (meetType == GirlMeetType.ArenaRank)     // 荒野排名特殊判定
            {
                // Example: need 100 with best rank 42 passes, since 42 <= 100.
                reachCondition = status.value <= needValue;
            }
            else
            {
                // All remaining types are counts. Example: HotSpring need 10 with 12 baths passes.
                reachCondition = status.value >= needValue;
            }
        }


        return reachCondition;
    }

    /// <summary>
    /// 与女孩见面
    /// </summary>
    public void MeetGirl(int girlId)
    {
        // Validated on the client first; the server's answer arrives through ResGirlSingleInfo,
        // which moves the girl into the met lists.
        if (!ValidataMeetGirl(girlId))
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning(string.Format("Girl {0} is not meet meet condition!", girlId));
            }
            return;
        }

        ReqGirlGetGirlMessage msg = new ReqGirlGetGirlMessage();
        msg.GirlId = girlId;
        UnityNetWork.Instance.SendMessage(msg, false);
    }

    /// <summary>
    /// 更新约会状态
    /// </summary>
    private void CheckDatingStatus(GirlEntity girlEntity)
    {
        // Single-girl version of CheckDatingStatus, used after the server updates one girl so the
        // other girls are not rescanned.
        if (!_isSystemUnlock)
        {
            return;
        }

        bool hasChanged = false;
        bool isCanDating = IsCanDatingGirl(girlEntity);
        int girlId = girlEntity.Info.GirlId;
        bool containInteractGirl = _canInteractGirlsList.Contains(girlId);
        // Adds or removes just this girl and raises the Dating change event only if membership
        // changed.
        if (isCanDating && !containInteractGirl)
        {
            hasChanged = true;
            _canInteractGirlsList.Add(girlId);
        }
        else if (!isCanDating && containInteractGirl)
        {
            hasChanged = true;
            _canInteractGirlsList.Remove(girlId);
        }

        if (hasChanged && null != OnCanInteractListChangedEvent)
        {
            OnCanInteractListChangedEvent(InteractType.Dating);
        }
    }

    /// <summary>
    /// 检查约会状态
    /// </summary>
    private bool CheckDatingStatus()
    {
        // Rescans every met girl; unmet girls in the list are left as they are, so meet-ready
        // entries survive.
        if (!_isSystemUnlock)
        {
            return false;
        }

        bool hasChanged = false;
        for (int i = 0; i < _metGirlList.Count; i++)
        {
            GirlEntity girlEntity = _metGirlList[i];
            bool isCanDating = IsCanDatingGirl(girlEntity);
            int girlId = girlEntity.Info.GirlId;
            bool containInteractGirl = _canInteractGirlsList.Contains(girlId);
            if (isCanDating && !containInteractGirl)
            {
                hasChanged = true;
                _canInteractGirlsList.Add(girlId);
            }
            else if (!isCanDating && containInteractGirl)
            {
                hasChanged = true;
                _canInteractGirlsList.Remove(girlId);
            }
        }

        if (hasChanged && null != OnCanInteractListChangedEvent)
        {
            OnCanInteractListChangedEvent(InteractType.Dating);
        }
        return hasChanged;
    }

    /// <summary>
    /// 女孩是否可以约会
    /// </summary>
    public bool IsCanDatingGirl(GirlEntity entity, bool forceCommonDating = false)
    {
        // Checks run in order: null, maximum dating level when forceCommonDating is set, remaining
        // times, cooldown, config, then item and gold cost.
        if (entity == null)
        {
            return false;
        }

        // With the default false argument the maximum-level test is skipped entirely.
        if (forceCommonDating && entity.IsExceedMaxDatingLevel)
        {
            return false;
        }

        // 约会次数
        if (!entity.HasDatingTimes)
        {
            return false;
        }

        // 约会CD
        if (entity.CDTime > 0)
        {
            return false;
        }

        GirlConfigs configs = ConfigManager.Instance.GirlConfig;
        GirlConfig config = configs.GetConfigById(entity.Info.GirlId);
        if (config == null)
        {
            return false;
        }

        GameManager gameMgr = GameManager.Instance;

        // 约会道具消耗检查
        int datingItemId = config.NeedItem.itemId;
        // Both the dating item and the gold must be enough; either shortfall blocks the date.
        if (gameMgr.ItemMgr.GetItemCount(datingItemId) < config.NeedItem.itemCount || gameMgr.MainPlayer.PlayerInfo.Gold < config.NeedMoney)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 判定女孩约会是否满足条件
    /// </summary>
    public DatingCostState IsMeetDatingCost(int girlId)
    {
        // Reports which cost fails without looking at cooldown or remaining times.
        DatingCostState state = DatingCostState.Success;
        GirlConfigs configs = ConfigManager.Instance.GirlConfig;
        GirlConfig config = configs.GetConfigById(girlId);
        if (config == null)
        {
            return DatingCostState.Invalid;
        }

        GameManager gameMgr = GameManager.Instance;

        // 约会道具消耗检查
        int datingItemId = config.NeedItem.itemId;
        int existDatingItemCount = gameMgr.ItemMgr.GetItemCount(datingItemId);
        if (existDatingItemCount < config.NeedItem.itemCount)
        {
            state = DatingCostState.NoItem;
        }

        int existGold = gameMgr.MainPlayer.PlayerInfo.Gold;
        // Checked after the item, so when both fall short the result is NoGold.
        if (existGold < config.NeedMoney)
        {
            state = DatingCostState.NoGold;
        }

        return state;
    }

    /// <summary>
    /// 请求与女孩约会
    /// </summary>
    public void DatingGirl(int girlId)
    {
        // GetGirlInfoById returns null for unmet girls, and IsCanDatingGirl rejects null, so no
        // request is sent for them.
        GirlEntity entity = GetGirlInfoById(girlId);
        if (!IsCanDatingGirl(entity))
        {
            return;
        }

        // The outcome arrives in ResGirlDate, which updates the girl and reruns her dating check.
        ReqGirlDateMessage msg = new ReqGirlDateMessage();
        msg.GirlId = girlId;
        UnityNetWork.Instance.SendMessage(msg, false);
    }

    /// <summary>
    /// 更新女孩约会CD
    /// </summary>
    private void UpdateGirlDatingCD()
    {
        // Only girls with a running cooldown are ticked.
        bool hasChanged = false;
        for (int i = 0; i < _metGirlList.Count; i++)
        {
            GirlEntity entity = _metGirlList[i];
            if (entity.CDTime > 0)
            {
                entity.UpdateCDTime();
                // A full dating recheck runs only when some cooldown reached exactly zero on this
                // tick.
                if (entity.CDTime == 0)
                {
                    hasChanged = true;
                }
            }
        }

        if (hasChanged)
        {
            CheckDatingStatus();
        }

        // Fires on every tick, even with no cooldowns running, so UI countdowns refresh.
        if (null != OnDatingCDChangeEvent)
        {
            OnDatingCDChangeEvent();
        }
    }


    /// <summary>
    /// 检查装扮激活状态
    /// </summary>
    private void CheckFashionStatus(GirlEntity girlEntity)
    {
        // Unlike the dating checks, this and the all-girls version do not look at _isSystemUnlock.
        bool hasChanged = false;
        int girlId = girlEntity.Info.GirlId;
        bool containNewFashionGirl = _canActivateFashionGirlList.Contains(girlId);
        bool hasCanActivateFashion = HasCanActivateFashion(girlEntity.Info);
        // Membership follows HasCanActivateFashion both ways, and the event fires only on an
        // actual change.
        if (!containNewFashionGirl && hasCanActivateFashion)
        {
            hasChanged = true;
            _canActivateFashionGirlList.Add(girlId);
        }
        else if (containNewFashionGirl && !hasCanActivateFashion)
        {
            hasChanged = true;
            _canActivateFashionGirlList.Remove(girlId);
        }

        if (hasChanged && null != OnNewFashionListChangedEvent)
        {
            OnNewFashionListChangedEvent();
        }
    }

    /// <summary>
    /// 检查所有女孩装扮激活状态 
    /// </summary>
    private void CheckFashionStatus()
    {
        bool hasChanged = false;
        // Same add/remove rule as the single-girl version, over all met girls, with one event at
        // most.
        for (int i = 0; i < _metGirlList.Count; i++)
        {
            GirlEntity entity = _metGirlList[i];
            int girlId = entity.Info.GirlId;
            bool containNewFashionGirl = _canActivateFashionGirlList.Contains(girlId);
            bool hasCanActivateFashion = HasCanActivateFashion(entity.Info);
            if (!containNewFashionGirl && hasCanActivateFashion)
            {
                hasChanged = true;
                _canActivateFashionGirlList.Add(girlId);
            }
            else if (containNewFashionGirl && !hasCanActivateFashion)
            {
                hasChanged = true;
                _canActivateFashionGirlList.Remove(girlId);
            }
        }

        if (hasChanged && null != OnNewFashionListChangedEvent)
        {
            OnNewFashionListChangedEvent();
        }
    }

    /// <summary>
    /// 女孩可激活的服装
    /// </summary>
    private bool HasCanActivateFashion(GirlInfo girlInfo)
    {
        // Girls without a config never have an activatable outfit.
        GirlConfig config = GetGirlConfig(girlInfo.GirlId);
        if (config == null)
        {
            return false;
        }

        bool hasCanActivateFashion = false;

        int[] allFashions = config.Fashion;

        GirlFashionConfigs fashionConfigs = ConfigManager.Instance.GirlFashionConfig;
        ItemManager itemMgr = GameManager.Instance.ItemMgr;
        // Dresses the girl already owns are skipped.
        List<int> attachedFashions = girlInfo.GetDressIds();

        for (int i = 0; i < allFashions.Length; i++)
        {
            int fashionId = allFashions[i];
            GirlFashionConfig fashionConfig = fashionConfigs.GetConfigById(fashionId);
            // The fashion id is used directly as the item id. Example: fashions [a, b], a owned, 3
            // of b held with NeedNumber 2 gives true.
            int fashionItemCount = itemMgr.GetItemCount(fashionId);
            int needCount = fashionConfig.NeedNumber;
            bool contains = attachedFashions.Contains(fashionId);
            if (contains)
            {
                continue;
            }
            if (fashionItemCount >= needCount)
            {
                hasCanActivateFashion = true;
            }
        }
        return hasCanActivateFashion;
    }

    /// <summary>
    /// 女孩是否有可激活的装扮
    /// </summary>
    public bool IsGirlCanActivateFashion(int girlId)
    {
        // Unmet girls always give false, even if they somehow appear in the fashion list.
        bool isMeetGirl = IsMetGirl(girlId);
        if (!isMeetGirl)
        {
            return false;
        }
        return _canActivateFashionGirlList.Contains(girlId);
    }

    /// <summary>
    /// 选中装扮
    /// </summary>
    public bool SelectFashion(int fashionId)
    {
        // Works on the currently selected girl; fails if she has not been met.
        GirlEntity girlInfo = GetGirlInfoById(SelectGirlId);
        if (girlInfo == null)
        {
            return false;
        }

        // An owned dress only changes CurFashion locally for display; ReqGirlUseFashion later
        // sends it to the server.
        bool contains = girlInfo.Info.GetDressIds().Contains(fashionId);
        if (contains)
        {
            girlInfo.CurFashion = fashionId;
            // 装扮发生了改变
            if (null != OnFashionChangeEvent)
            {
                OnFashionChangeEvent(SelectGirlId, fashionId);
            }
            return true;
        }
        // An unowned dress goes to activation, and the return value tells whether that request was
        // sent.
        return ReqActiveFashion(SelectGirlId, fashionId);
    }

    /// <summary>
    /// 女孩使用某种装扮
    /// </summary>
    public void ReqGirlUseFashion(int girlId)
    {
        bool isMetGirl = IsMetGirl(girlId);
        if (!isMetGirl)
        {
            return;
        }
        GirlEntity entity = GetGirlInfoById(girlId);
        if (entity == null)
        {
            return;
        }
        // Nothing is sent when the local choice already matches the dress the server reports as
        // worn.
        if (entity.CurFashion == entity.Info.NowDress)
        {
            return;
        }
        ReqGirlDressMessage msg = new ReqGirlDressMessage();
        msg.GirlId = girlId;
        msg.NowDress = entity.CurFashion;
        UnityNetWork.Instance.SendMessage(msg, false);
    }

    /// <summary>
    /// 根据时装id获得 时装特效
    /// </summary>
    public int FindFashionEffect(int fashionId)
    {
        // Returns 0 when the fashion id has no config.
        int effect = 0;
        GirlFashionConfig config = ConfigManager.Instance.GirlFashionConfig.GetConfigById(fashionId);
        if (config != null)
        {
            effect = config.Effect;
        }
        return effect;
    }
    /// <summary>
    /// 通过女孩Id获取女孩配置数据，如果没有找到，返回null
    /// </summary>
    public static GirlConfig GetGirlConfig(int girlId)
    {
        // Static, so other code can read girl configs without a manager instance.
        return ConfigManager.Instance.GirlConfig.GetConfigById(girlId);
    }

    /// <summary>
    /// 连续登录回调
    /// </summary>
    private void ResContinuousLogin(Message msg)
    {
        ResContinuousLoginMessage info = msg as ResContinuousLoginMessage;
        // Day is kept for display, while MaxDay is what the ContinuousLogin meet condition
        // compares.
        _continuousLoginCount = info.Day;
        UpdataMeetStatus(GirlMeetType.ContinuousLogin, info.MaxDay);
    }

    private void ResGirlInfo(Message msg)
    {
        ResGirlInfoMessage info = msg as ResGirlInfoMessage;
        // Appends to the met lists without clearing them; OnLogin with isInit empties them
        // beforehand.
        List<GirlInfo> infoList = info.GetInfos();
        for (int i = 0; i < infoList.Count; i++)
        {
            GirlInfo girlInfo = infoList[i];
            _metGirlList.Add(new GirlEntity(girlInfo));
            _metGirlIdList.Add(girlInfo.GirlId);
        }

        // Meet, dating and fashion checks all run before OnInitGirlInfoEvent, so listeners see
        // filled lists.
        CheckMeetStatus(GirlMeetType.All);  // 见面检查
        CheckDatingStatus();    // 约会检查
        CheckFashionStatus();   // 装扮检查

        if (null != OnInitGirlInfoEvent)
        {
            OnInitGirlInfoEvent();
        }
    }

    private void ResGirlDayRefresh(Message msg)
    {
        ResGirlDayRefreshMessage info = msg as ResGirlDayRefreshMessage;
        List<GirlDayRefreshInfo> infos = info.GetInfos();
        for (int i = 0; i < infos.Count; i++)
        {
            GirlDayRefreshInfo refreshInfo = infos[i];
            // Index found in the id list is used on the entity list, which works because both are
            // appended in the same order.
            int index = _metGirlIdList.IndexOf(refreshInfo.GirlId);
            if (index == -1)
            {
                if (Global.DEBUG)
                {
                    Debug.LogWarning(string.Format("Girl {0} not met yet!", refreshInfo.GirlId));
                }
                continue;
            }
            GirlEntity entity = _metGirlList[index];
            entity.UpdateDatingState(refreshInfo);
        }
        // 每日0点刷新
        CheckDatingStatus();

        if (null != OnDatingConditonChangeEvent)
        {
            OnDatingConditonChangeEvent();
        }
    }

    private void ResGirlSingleInfo(Message msg)
    {
        ResGirlSingleInfoMessage info = msg as ResGirlSingleInfoMessage;
        GirlInfo girlInfo = info.Girl;
        int girlId = girlInfo.GirlId;
        GirlConfig config = GetGirlConfig(girlId);
        if (config == null)
        {
            return;
        }
        // An existing entity means an outfit update for a met girl; null means this is the first
        // meeting.
        GirlEntity girlEntity = FindGirlInfoById(girlId);

        if (girlEntity != null)  // 激活新装扮
        {
            // 获得新装扮id
            List<int> oldFashionIds = girlEntity.Info.GetDressIds();
            List<int> newFashionIds = girlInfo.GetDressIds();
            int newFashionId = 0;
            // A new dress is looked for only when the dress count changed, taking the first id
            // absent from the old list.
            if (oldFashionIds.Count != newFashionIds.Count)
            {
                for (int i = 0; i < newFashionIds.Count; i++)
                {
                    int fashionId = newFashionIds[i];
                    if (!oldFashionIds.Contains(fashionId))
                    {
                        newFashionId = fashionId;
                        break;
                    }
                }
            }

            // Replaced only after the old dress list has been compared.
            girlEntity.Info = girlInfo;

            if (newFashionId != 0)  // 女孩激活新装扮
            {
                if (null != OnActivateNewFashionEvent)
                {
                    OnActivateNewFashionEvent(girlId, newFashionId);
                }
                CheckFashionStatus(girlEntity);
            }
            else    // 没有激活新装扮则可能为女孩服装装扮发生变化
            {
                if (null != OnFashionChangeEvent)
                {
                    // Reports the entity's CurFashion, not a value read from the message.
                    OnFashionChangeEvent(girlId, girlEntity.CurFashion);
                }
            }
        }
        else    // 初次见面
        {
            // Adds the girl to both met lists together so they stay in the same order.
            girlEntity = new GirlEntity(girlInfo);
            _metGirlList.Add(girlEntity);
            _metGirlIdList.Add(girlId);

            if (null != OnInteractEvent)
            {
                OnInteractEvent(InteractType.Meet, girlId);
            }
            // She leaves the list as a meet-ready entry; CheckDatingStatus below may add her back
            // as dating-ready.
            _canInteractGirlsList.Remove(girlId);
            if (null != OnCanInteractListChangedEvent)
            {
                OnCanInteractListChangedEvent(InteractType.Meet);
            }

            CheckDatingStatus(girlEntity);
            CheckFashionStatus(girlEntity);
        }
    }

    private void ResGirlDate(Message msg)
    {
        ResGirlDateMessage info = msg as ResGirlDateMessage;
        // Shares the update path with fast dating.
        UpdateGirlDatingInfo(info.Girl);
    }

    /// <summary>
    /// 激活装饰
    /// </summary>
    public bool ReqActiveFashion(int girlId, int fashionId)
    {
        // The fashion id doubles as the item id whose count must reach NeedNumber before the
        // enable request is sent.
        GirlFashionConfig itemConfig = ConfigManager.Instance.GirlFashionConfig.GetConfigById(fashionId);
        int haveCount = GameManager.Instance.ItemMgr.GetItemCount(fashionId);
        bool canActive = haveCount >= itemConfig.NeedNumber;
        if (canActive)
        {
            ReqGirlEnableSuitMessage msg = new ReqGirlEnableSuitMessage();
            msg.GirlId = girlId;
            msg.DressId = fashionId;
            UnityNetWork.Instance.SendMessage(msg, false);
        }
        return canActive;
    }

    private static int SortReward(ItemInfo a, ItemInfo b)
    {
        // Orders rewards by ascending ItemId.
        return a.ItemId < b.ItemId ? -1 : 1;
    }
    /// <summary>
    /// 获得奖励
    /// </summary>
    private void ResRewardResult(Message msg)
    {
        ResRewardResultMessage info = msg as ResRewardResultMessage;
        // Reward results for other systems are ignored here.
        if (info.SystemType != (int)SystemType.Girls)
        {
            return;
        }

        List<ItemInfo> rewards = info.GetRewardInfo();

        // Sorted in place before listeners receive the list.
        rewards.Sort(SortReward);

        if (null != OnDatingRewardEvent)
        {
            OnDatingRewardEvent(rewards);
        }
    }

    /// <summary>
    /// 请求快速约会
    /// </summary>
    public void ReqFastDate()
    {

        // Requires the system unlocked, the privilege card, and at least one met girl ready to
        // date.
        if (!_isSystemUnlock)
        {
            return;
        }

        if (!CanFastDatingGirl)
        {
            return;
        }

        if (CanDatingGirlCount == 0)
        {
            return;
        }

        ReqFastDateGirlMessage msg = new ReqFastDateGirlMessage();
        UnityNetWork.Instance.SendMessage(msg, false);
    }

    /// <summary>
    /// 返回快速约会奖励
    /// </summary>
    private void ResFastDateGirl(Message msg)
    {
        ResFastDateGirlMessage info = msg as ResFastDateGirlMessage;
        List<GirlInfo> girlInfo = info.GetGirlInfo();
        // Each girl update fires a Dating interact event and reruns her dating check before the
        // rewards are stored.
        for (int i = 0; i < girlInfo.Count; ++i)
        {
            UpdateGirlDatingInfo(girlInfo[i]);
        }

        // Both lists are replaced by the message's lists, not merged with earlier ones.
        _fastHasDatingRewardGirlIdList = info.GetGirlIdList();
        _fastDatingRewardList = info.GetReward();
        for (int i = 0; i < _fastDatingRewardList.Count; ++i)
        {
            // Each reward's item list is sorted in place by item id.
            _fastDatingRewardList[i].GetRewardInfo().Sort(SortReward);
        }

        if (null != FastDatingEvent)
        {
            FastDatingEvent();
        }
    }

    private void UpdateGirlDatingInfo(GirlInfo info)
    {
        int girlId = info.GirlId;
        // Checks the id list first; the entity search below relies on the two met lists holding
        // the same girls.
        if (!IsMetGirl(girlId))
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning(string.Format("girl:{0} is locked!", girlId));
            }
            return;
        }
        GirlEntity entity = null;
        for (int i = 0; i < _metGirlList.Count; ++i)
        {
            GirlEntity e = _metGirlList[i];
            if (e.Info.GirlId == girlId)
            {
                entity = _metGirlList[i];
                break;
            }
        }
        // The server's info replaces the old one wholesale.
        entity.Info = info;
        // 通知交互成功,约会
        if (OnInteractEvent != null)
        {
            OnInteractEvent(InteractType.Dating, girlId);
        }
        // 更新约会条件状态
        CheckDatingStatus(entity);
    }

    /// <summary>
    /// Filled once in the constructor and only read afterwards.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, GirlMgr.GirlFashionInfo> girlsFashionDic;

    /// <summary>
    /// -1 means the girl id has no entry in the table.
    /// </summary>
    public int GetGirlTrueFashionId(int girlId)
    {
        GirlFashionInfo temp = null;
        if (girlsFashionDic.TryGetValue(girlId, out temp))
        {
            return temp.FashionId;
        }
        return -1;
    }

    /// <summary>
    /// Overwrites CurFashion for each met girl found in the table; girls missing from it keep their
    /// current value.
    /// </summary>
    private void ResetGirlsFashionId()
    {
        var length = _metGirlList.Count;
        for (int i = 0; i < length; ++i)
        {
            GirlInfo info = _metGirlList[i].Info;

            GirlFashionInfo temp = null;
            if (girlsFashionDic.TryGetValue(info.GirlId, out temp))
            {
                _metGirlList[i].CurFashion = temp.FashionId;
            }
        }
    }

    /// <summary>
    /// 根据女孩ID，获取女孩默认装扮商品id
    /// </summary>
    public int GirlNomalItemId(int girlId)
    {
        // Returns the paired item id, or -1 when the girl id is not in the table.
        GirlFashionInfo temp = null;
        if (girlsFashionDic.TryGetValue(girlId, out temp))
        {
            return temp.ItemId;
        }
        return -1;
    }



    #endregion
}
