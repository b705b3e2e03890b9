/*
 * Keeps the client-side state of the Explore game mode and decides locally whether the player may
 * enter the map, start a fight, skip a level or buy more challenges. Server messages subscribed in
 * Init fill the fields and raise events for the UI; public Req and Confirm methods run a Can check
 * and, only on Success, send a request whose reply arrives later through a Res handler. Fight
 * start and result are tracked through both the server reply and BattleMgr events, and
 * OnFinishedEvent fires only once both sides report. A repeating timer counts the remaining time
 * down from a deadline the server sets.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class ExploreMgr : GameSystem
{
    /// <summary>
    /// Returned by CanEnterFight and EnterMap; checks run in a fixed order, so a locked system
    /// reports SystemLocked even when other checks would also fail.
    /// </summary>
    public enum ExploreEnterFightResult
    {
        Success,
        SystemLocked,
        NotEnoughChar,
        HealthNotEnough,
        InFight,
        InvalidLevel,
    }

    public enum ExploreEnterMapResult
    {
        Success,
        SystemLocked,
        InvalidTime,
        NotEnoughChar,
        ExceedChar,
        ExchangeTimeOut,
        NoTimes,
    }

    public enum ExploreExchangeResult
    {
        Success,
        ExchangeTimeOut,
        MoneyNotEnough,
    }

    /// <summary>
    /// Each value's position matches an entry in the configured HpColor array: entry 0 gives Green,
    /// 1 Yellow, 2 Red.
    /// </summary>
    public enum ExploreHpState
    {
        Green,
        Yellow,
        Red
    }

    public enum ExploreSkipResult
    {
        Success,
        Fail,
        TimeOut,
        CanNotSkip,
        HealthNotEnough,
    }

    public enum ExploreAutoEnter
    {
        LastLevel,
        NotEnoughChar,
        FinishAllLevel,
        Success,
        NotOpen,
    }

    /// <summary>
    /// Upper bound for the selected team, enforced by AddCharacter and CanEnterMap.
    /// </summary>
    public const int MAX_CHARACTER_COUNT = 9;
    /// <summary>
    /// Lower bound used by CanEnterMap, CanEnterFight and IsHaveEnoughtChar.
    /// </summary>
    public const int MIN_CHARACTER_COUNT = 3;
    /// <summary>
    /// Set only by UpdateSystemOpenState from the player level; while false, Tick does not update
    /// the remaining time and both enter checks return SystemLocked.
    /// </summary>
    private bool _isSystemOpen;

    private bool _isOpenBossCase;
    private int _curLevelId;
    private int _preLevelId;
    private int _eventEffectId;
    /// <summary>
    /// Seconds left, recomputed each tick from _lessTotalTime and clamped at 0.
    /// </summary>
    private float _lessTime;
    /// <summary>
    /// Absolute deadline in TimeManager.SystemTime units: the server's remaining time plus the
    /// clock when the base info arrived.
    /// </summary>
    private float _lessTotalTime;
    private int _boughtTimes;
    private int _challengeTimes;
    private int _curSkipLessTimes;
    private int _finshCount;
    private bool _isInBattle;
    /// <summary>
    /// _isResultConfirmed is set by the server's end-of-fight reply and _isBattleFinish by
    /// BattleMgr; both must be true before OnFinishedEvent fires, in either order.
    /// </summary>
    private bool _isResultConfirmed;
    private bool _isBattleSuccess;
    private bool _isBattleFinish;
    private bool _isFirstFinish;
    private bool _isLastLevelFinish;
    private bool _isInFight;
    private bool _isShowIconTip;

    /// <summary>
    /// Replaced wholesale by each player-info message, so callers should re-read FightList after
    /// OnExploreInfoChangedEvent instead of keeping an old reference.
    /// </summary>
    private List<CharcaterLeftHpBean> _fightList = new List<CharcaterLeftHpBean>();
    private List<CharcaterLeftHpBean> _bossList = new List<CharcaterLeftHpBean>();
    private List<ExploreRankBean> _rankList = new List<ExploreRankBean>();

    private List<BuffTip> _buffTipList = new List<BuffTip>();
    private List<LevelEventInfo> _experLevelList = new List<LevelEventInfo>();
    private List<TipsInfoBean> _eventExcutedList = new List<TipsInfoBean>();
    /// <summary>
    /// Team being assembled in the UI before ConfirmEnterMap; separate from _selfCharacterList,
    /// which is the team used to start fights.
    /// </summary>
    private List<int> _selectCharList = new List<int>();
    private List<int> _buyTimeList = new List<int>();
    private List<int> _lastRoundAcotrList = new List<int>();
    private List<int> _buffLevelList = new List<int>();
    private List<ItemInfo> _rewardInfo = new List<ItemInfo>();
    private List<ItemInfo> _bossRewardInfo = new List<ItemInfo>();
    private List<int> _exploredList = new List<int>();
    private List<int> _charReliveList = new List<int>();
    private List<int> _charDeathList = new List<int>();

    /// <summary>
    /// Team sent with ReqStartExploreFight and checked by CanEnterFight; its summed fight ability
    /// is cached in _playerFightAbility.
    /// </summary>
    private List<int> _selfCharacterList = new List<int>();
    private TimerEvent _timerEvent;
    private float _playerFightAbility;

    private string _bossName;
    private int _bossLevel;
    private bool _isNeedPlayEffect;
    private bool _isShowBossReward;

    /// <summary>
    /// Shared scratch lists: GetForkIdList and the string tip methods return these same instances,
    /// so each call overwrites what the previous call returned.
    /// </summary>
    private List<int> _tempList = new List<int>();
    private List<string> _tempStrList = new List<string>();

    /// <summary>
    /// Enemy group rebuilt from _bossList by UpdateOpponentFighterGroup after each player-info
    /// message.
    /// </summary>
    private FighterGroup _opponetFightGroup = new FighterGroup(FighterGroupType.Enemy);

    public FighterGroup OpponetFightGroup { get { return _opponetFightGroup; } }

    /// <summary>
    /// True only when the flag was set and the level has changed since the previous player-info
    /// message; _preLevelId equals the current level after the first message, so the first level
    /// alone never triggers it.
    /// </summary>
    public bool IsNeedPlayEffect(int levelId)
    {
        return _isNeedPlayEffect && (_preLevelId != CurLevelId);
    }

    public bool SetIsNeedPlayEffect
    {
        set { _isNeedPlayEffect = value; }
    }

    public event Callback OnExploreInfoChangedEvent;
    public event Callback OnRankListChangedEvent;
    public event Callback TickEvent;
    public event Callback<bool> OnRecieveBuyResultEvent;
    public event Callback OnChallengeTimesChangedEvent;
    public event Callback OnExploredListChangedEvent;
    public event Callback<ExploreSkipResult> OnSkipUpResultEvent;
    public event Callback<bool> OnFinishedEvent;
    public event Callback OnFightCharacterChangedEvent;
    public event Callback OnExcutedLevelEvent;
    public event Callback OnExploreSelectCharChangeEvent;
    public event Callback<bool> OnConfirmEnterMapEvnet;
    public event Callback OnShowHitChangedEvent;
    public event Callback OnTimeOutEvent;
    public event Callback ShowDeathOrReliveEffEvent;

    /// <summary>
    /// Private setter fires OnExploredListChangedEvent only when the count actually changes.
    /// </summary>
    public int FinshCount
    {
        get { return _finshCount; }
        private set
        {
            if (_finshCount == value)
            {
                return;
            }
            _finshCount = value;
            if (OnExploredListChangedEvent != null)
            {
                OnExploredListChangedEvent();
            }
        }
    }

    public List<ItemInfo> RewardInfo
    {
        get { return _rewardInfo; }
    }

    public bool IsBattleSuccess
    {
        get { return _isBattleSuccess; }
    }

    public float PlayerFightAbility
    {
        get { return _playerFightAbility; }
    }

    /// <summary>
    /// Setter copies the given ids into the existing list and recomputes fight ability, which also
    /// fires OnFightCharacterChangedEvent.
    /// </summary>
    public List<int> FightingCharacterList
    {
        get { return _selfCharacterList; }
        set
        {
            _selfCharacterList.Clear();
            _selfCharacterList.AddRange(value);
            UpdatePlayerFightAbility();
            if (IsValidCharacterList(value))
            {
            }
        }
    }

    /// <summary>
    /// Copies the ids so later changes to the caller's list do not affect the selection, then
    /// notifies listeners.
    /// </summary>
    public void UpdateSelectCharList(List<int> charList)
    {
        _selectCharList.Clear();
        _selectCharList.AddRange(charList);
        if (OnExploreSelectCharChangeEvent != null)
        {
            OnExploreSelectCharChangeEvent.Invoke();
        }
    }

    private bool IsValidCharacterList(List<int> list)
    {
        if (list == null || list.Count != MAX_CHARACTER_COUNT)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Sums FightAbility of every id in _selfCharacterList using the main player's characters; an
    /// empty team gives 0. Also reruns when an attribute of a team member changes.
    /// </summary>
    private void UpdatePlayerFightAbility()
    {
        _playerFightAbility = 0;
        MainPlayer player = GameManager.Instance.MainPlayer;
        for (int i = 0; i < _selfCharacterList.Count; i++)
        {
            int id = _selfCharacterList[i];
            Character character = player.GetCharacterById(id);
            _playerFightAbility += character.FightAbility;
        }
        if (OnFightCharacterChangedEvent != null)
        {
            OnFightCharacterChangedEvent();
        }
    }

    public int CurLevelId
    {
        get { return _curLevelId; }
    }

    public int PreLevelId
    {
        get { return _preLevelId; }
    }

    public int EventEffectId
    {
        get { return _eventEffectId; }
    }

    public List<CharcaterLeftHpBean> FightList
    {
        get { return _fightList; }
    }

    public List<CharcaterLeftHpBean> BossList
    {
        get { return _bossList; }
    }

    public List<ExploreRankBean> RankList
    {
        get { return _rankList; }
    }

    public bool IsInFight
    {
        get { return _isInFight; }
        private set
        {
            if (_isInFight == value)
            {
                return;
            }
            _isInFight = value;
        }
    }

    public List<int> SelectCharList
    {
        get { return _selectCharList; }
    }

    /// <summary>
    /// Setter clamps negatives to 0 and returns early when unchanged, so IsTimeOut and TickEvent
    /// run only on a real change and the timeout handling runs once when the value first reaches 0.
    /// </summary>
    public float LessTime
    {
        get { return _lessTime; }
        private set
        {
            value = Mathf.Max(0, value);
            if (_lessTime == value)
            {
                return;
            }
            _lessTime = value;
            IsTimeOut();
            if (TickEvent != null)
            {
                TickEvent();
            }
        }
    }

    public int BoughtTimes
    {
        get { return _boughtTimes; }
        set
        {
            if (_boughtTimes == value)
            {
                return;
            }
            _boughtTimes = value;
        }
    }

    public int ChallengeTimes
    {
        get { return _challengeTimes; }
        set
        {
            if (_challengeTimes == value)
            {
                return;
            }
            _challengeTimes = value;
            if (OnChallengeTimesChangedEvent != null)
            {
                OnChallengeTimesChangedEvent.Invoke();
            }
        }
    }

    public List<LevelEventInfo> ExploredList
    {
        get { return _experLevelList; }
    }

    /// <summary>
    /// Looks for the id among the levels with event info from the last player-info message.
    /// </summary>
    public bool IsLevelExplored(int id)
    {
        for (int i = 0; i < _experLevelList.Count; i++)
        {
            if (_experLevelList[i].LevelId == id)
            {
                return true;
            }
        }
        return false;
    }

    public bool IsCurLevel(int id)
    {
        return id == CurLevelId;
    }

    /// <summary>
    /// Looks for the id among the explored level ids from the last player-info message.
    /// </summary>
    public bool IsFinishExplored(int id)
    {
        for (int i = 0; i < _exploredList.Count; i++)
        {
            if (_exploredList[i] == id)
            {
                return true;
            }
        }
        return false;
    }

    public bool IsOpenBossCase
    {
        get { return _isOpenBossCase; }
        private set { _isOpenBossCase = value; }
    }

    public List<BuffTip> BuffTipList
    {
        get { return _buffTipList; }
    }

    public List<int> GetLastRoundActorList()
    {
        return _lastRoundAcotrList;
    }

    public void UseLastRoundActorList()
    {
        UpdateSelectCharList(_lastRoundAcotrList);
    }

    public int CurSkipLessTimes
    {
        get { return _curSkipLessTimes; }
        set { _curSkipLessTimes = value; }
    }

    /// <summary>
    /// True when the current level id is in the buff level list from the last player-info message.
    /// </summary>
    public bool IsExperBuff //需在 探索关卡信息 后调用
    {
        get { return _buffLevelList.Contains(CurLevelId); }
    }

    public List<TipsInfoBean> EventExcutedList
    {
        get { return _eventExcutedList; }
    }

    public bool IsFirstFinish
    {
        get { return _isFirstFinish; }
        set { _isFirstFinish = value; }
    }

    public bool IsLastLevelFinish
    {
        get { return _isLastLevelFinish; }
    }

    public List<ItemInfo> BossRewardInfo
    {
        get { return _bossRewardInfo; }
    }

    public bool IsShowBossReward
    {
        get { return _isShowBossReward; }
    }

    /// <summary>
    /// Setter raises OnShowHitChangedEvent only when the value changes; the value comes from
    /// SetIconTip.
    /// </summary>
    public bool IsShowIconTip
    {
        get { return _isShowIconTip; }
        private set
        {
            if (_isShowIconTip == value)
            {
                return;
            }
            _isShowIconTip = value;
            if (OnShowHitChangedEvent != null)
            {
                OnShowHitChangedEvent.Invoke();
            }
        }
    }

    public List<int> CharReliveList
    {
        get { return _charReliveList; }
    }

    public List<int> CharDeathList
    {
        get { return _charDeathList; }
    }

    public void ClearCharReliveOrDeath()
    {
        _charReliveList.Clear();
        _charDeathList.Clear();
    }

    /// <summary>
    /// Undoes every subscription made in Init and cancels the timer; the GameManager and network
    /// instances are null-checked because either may already be gone when this runs.
    /// </summary>
    public override void Destroy()
    {
        GameManager gm = GameManager.Instance;

        if (gm != null)
        {
            MainPlayer mainPlayer = gm.MainPlayer;
            mainPlayer.OnCharacterAttributeChangedEvent -= OnCharacterAttributeChanged;
            BattleMgr battle = gm.Battle;
            battle.OnBattleStartEvent -= OnBattleStart;
            battle.OnBattleFinishedEvent -= OnBattleFinished;
            battle.OnBattleEndEvent -= OnBattleEnd;
        }
        UnityNetWork Net = Singleton<UnityNetWork>.Instance;
        if (Net != null)       
        {
            Protocol Protocol
                         = Net.Protocol;
            Protocol.OnResExploreBaseInfoMessage                    -= ResExploreBaseInfo;
            Protocol.OnResExplorePlayerInfoMessage                  -= ResExplorePlayerInfo;
            Protocol.OnResExploreChangeActorMessage                 -= ResExploreChangeActor;
            Protocol.OnResExploreRankInfoMessage                    -= ResExploreRankInfo;
            Protocol.OnResBuyExploreTimesMessage                    -= ResBuyExploreTimes;
            Protocol.OnResEventEeffectTipsInfoMessage               -= ResEventEeffectTipsInfo;
            Protocol.OnResSkipUpLevelMessage                        -= ResExploreSkipResult;
            Protocol.OnResStartExploreFightMessage                  -= ResStartExploreFight;
            Protocol.OnResEndExploreFightMessage                    -= ResEndExploreFight;
            Protocol.OnResRewardResultMessage                       -= ResRewardResult;
            Protocol.OnResIsOpenRealBossMessage                     -= ResIsOpenRealBoss;

        }

        if (_timerEvent != null)
        {
            _timerEvent.Cancel();
            _timerEvent = null;
        }
    }    
    /// <summary>
    /// Expects UnityNetWork and GameManager to already exist; subscribes to the server replies and
    /// battle events, loads the boss reward list from config and starts the repeating Tick timer on
    /// unscaled time.
    /// </summary>
    public override void Init()
    {
        UnityNetWork Net = Singleton<UnityNetWork>.Instance;
        Protocol Protocol
            = Net.Protocol;
        Protocol.OnResExploreBaseInfoMessage += ResExploreBaseInfo;
        Protocol.OnResExplorePlayerInfoMessage += ResExplorePlayerInfo;
        Protocol.OnResExploreChangeActorMessage += ResExploreChangeActor;
        Protocol.OnResExploreRankInfoMessage += ResExploreRankInfo;
        Protocol.OnResBuyExploreTimesMessage += ResBuyExploreTimes;
        Protocol.OnResEventEeffectTipsInfoMessage += ResEventEeffectTipsInfo;
        Protocol.OnResSkipUpLevelMessage += ResExploreSkipResult;
        Protocol.OnResStartExploreFightMessage += ResStartExploreFight;
        Protocol.OnResEndExploreFightMessage += ResEndExploreFight;
        Protocol.OnResRewardResultMessage += ResRewardResult;
        Protocol.OnResIsOpenRealBossMessage += ResIsOpenRealBoss;

        GameManager gm = GameManager.Instance;
        MainPlayer player = gm.MainPlayer;
        player.OnCharacterAttributeChangedEvent += OnCharacterAttributeChanged;
        BattleMgr battle = gm.Battle;
        battle.OnBattleStartEvent += OnBattleStart;
        battle.OnBattleFinishedEvent += OnBattleFinished;
        battle.OnBattleEndEvent += OnBattleEnd;

        InitBossReward();

        // Unscaled time keeps the countdown running when game time is slowed or paused.
        _timerEvent = TimerEventMgr.Instance.Add(0, Tick, 0, 1, TimeType.Unscaled);
    }

    /// <summary>
    /// On the initial login only, writes the fields directly instead of through the setters, so no
    /// change events fire during the reset. Clearing _buyTimeList makes GetBuyTimesList reload
    /// prices from config.
    /// </summary>
    public override void OnLogin(bool isInit)
    {
        if (!isInit)
        {
            return;
        }
        _isSystemOpen = false;
        _isOpenBossCase = false;
        _curLevelId = 0;
        _preLevelId = 0;
        _challengeTimes = 0;
        _eventEffectId = 0;
        _curSkipLessTimes = 0;
        _finshCount = 0;
        _fightList.Clear();
        _bossList.Clear();
        _rankList.Clear();
        _selectCharList.Clear();
        _buyTimeList.Clear();
        _buffTipList.Clear();
        _experLevelList.Clear();
        _lastRoundAcotrList.Clear();
        _selfCharacterList.Clear();
        _isInBattle = false;
        _isResultConfirmed = false;
        _isBattleSuccess = false;
        _isBattleFinish = false;
        _playerFightAbility = 0f;
        _isLastLevelFinish = false;
        _isFirstFinish = false;
        _isInFight = false;
        _isShowIconTip = false;
    }

    /// <summary>
    /// Copies the config's boss reward items into ItemInfo objects, rebuilding the list from empty
    /// each time.
    /// </summary>
    private void InitBossReward()
    {
        RewardItem[] list = GetExploreSetting().RealBossReward;
        _bossRewardInfo.Clear();
        for (int i = 0; i < list.Length; i++)
        {
            ItemInfo info = new ItemInfo();
            info.ItemId = list[i].itemId;
            info.ItemCount = list[i].itemCount;
            _bossRewardInfo.Add(info);
        }
    }

    /// <summary>
    /// Setter mirrors the value into BattleMgr.IsBattleLocked, so the battle lock follows this
    /// manager's in-battle state.
    /// </summary>
    public bool IsInBattle
    {
        get { return _isInBattle; }
        private set
        {
            if (_isInBattle == value)
            {
                return;
            }
            _isInBattle = value;
            GameManager.Instance.Battle.IsBattleLocked = _isInBattle;
        }
    }

    /// <summary>
    /// Ignored unless a fight started by this manager is running; Result 0 means victory. The
    /// result is recorded, then OnFinishedAndConfirmed checks whether BattleMgr has also finished.
    /// </summary>
    private void ResEndExploreFight(Message msg)
    {
        if (!IsInBattle)
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning("Arena not in Battle!");
            }
            return;
        }
        ResEndExploreFightMessage resEndExploreFightMessage = msg as ResEndExploreFightMessage;
        _isBattleSuccess = resEndExploreFightMessage.Result == 0;
        _isResultConfirmed = true;
        OnFinishedAndConfirmed();
    }

    /// <summary>
    /// Replies for other systems are ignored; the list is replaced with the message's reward list,
    /// not merged.
    /// </summary>
    private void ResRewardResult(Message msg)
    {
        ResRewardResultMessage resRewardResultMessage = msg as ResRewardResultMessage;
        SystemType systemType = (SystemType)resRewardResultMessage.SystemType;
        if (systemType != SystemType.Explore)
        {
            return;
        }
        _rewardInfo = resRewardResultMessage.GetRewardInfo();
    }

    /// <summary>
    /// A message value of 1 shows the boss reward; any other value hides it.
    /// </summary>
    private void ResIsOpenRealBoss(Message msg)
    {
        ResIsOpenRealBossMessage resMessage = msg as ResIsOpenRealBossMessage;
        _isShowBossReward = resMessage.IsShowBossReward == 1;
    }

    /// <summary>
    /// A result of 0 starts the battle with the configured UseLevel and countdown and the current
    /// team; IsInBattle takes StartBattle's return value, so a failed start leaves it false.
    /// </summary>
    private void ResStartExploreFight(Message msg)
    {
        ResStartExploreFightMessage resExploreStartfightMessage = msg as ResStartExploreFightMessage;
        int result = resExploreStartfightMessage.Result;
        if (result == 0)
        {
            ExploreCopySetting cfg = ExploreMgr.GetExploreSetting();
            GameManager gm = GameManager.Instance;
            IsInBattle = gm.Battle.StartBattle(BattleSystemType.Explore, (int)cfg.UseLevel, _selfCharacterList, cfg.BattleCountDown);
        }
        else
        {
            IsInBattle = false;
        }
        Debug.Log(string.Format("ResStartExploreFightMessage result:{0}", result));
    }

    /// <summary>
    /// Sends the fight request only when every CanEnterFight check passes; the caller gets the
    /// check result either way.
    /// </summary>
    public ExploreEnterFightResult EnterMap()
    {
        ExploreEnterFightResult result = CanEnterFight();
        if (result == ExploreEnterFightResult.Success)
        {
            ReqStartExploreFight();
        }
        return result;
    }

    private void ReqStartExploreFight()
    {
        ReqStartExploreFightMessage message = new ReqStartExploreFightMessage();
        message.SetCharacterIds(_selfCharacterList);
        message.FightLevelId = CurLevelId;
        Singleton<UnityNetWork>.Instance.SendMessage(message);
        Debug.Log(string.Format("ReqStartExploreFightMessage :{0} ", CurLevelId));
    }

    /// <summary>
    /// Clears the in-battle state and both halves of the finish handshake so the next fight starts
    /// fresh.
    /// </summary>
    private void OnBattleEnd()
    {
        if (!IsInBattle)
        {
            return;
        }
        IsInBattle = false;
        _isResultConfirmed = false;
        _isBattleFinish = false;
    }

    /// <summary>
    /// The isSuccess argument is not used; the victory flag comes only from the server reply in
    /// ResEndExploreFight.
    /// </summary>
    private void OnBattleFinished(bool isSuccess)
    {
        if (!IsInBattle)
        {
            return;
        }
        _isBattleFinish = true;

        OnFinishedAndConfirmed();
    }

    /// <summary>
    /// Fires once both the server result and the BattleMgr finish have arrived. Example: server
    /// reply first sets _isResultConfirmed and returns here early; the later BattleMgr finish sets
    /// _isBattleFinish and then fires the event.
    /// </summary>
    private void OnFinishedAndConfirmed()
    {
        if (!_isResultConfirmed || !_isBattleFinish)
        {
            return;
        }
        if (OnFinishedEvent != null)
        {
            OnFinishedEvent.Invoke(_isBattleSuccess);
        }
    }

    /// <summary>
    /// Only a fight this manager started is affected; if BattleMgr reports the start failed,
    /// IsInBattle drops to false and the battle lock is released.
    /// </summary>
    private void OnBattleStart(bool isSuccess)
    {
        if (!IsInBattle)
        {
            return;
        }
        IsInBattle = isSuccess;
    }

    /// <summary>
    /// Attribute changes on characters outside the fighting team are ignored.
    /// </summary>
    private void OnCharacterAttributeChanged(Character character, int changeType)
    {
        if (!_selfCharacterList.Contains(character.Info.CharId))
        {
            return;
        }
        UpdatePlayerFightAbility();
    }

    public bool IsSystemOpen
    {
        get { return _isSystemOpen; }
    }

    /// <summary>
    /// Called by the repeating timer; the countdown advances only while the system is open.
    /// </summary>
    private void Tick()
    {
        if (!_isSystemOpen)
        {
            return;
        }
        UpdateLeftTime();
    }

    /// <summary>
    /// Example: deadline 1120 and SystemTime 1050 give LessTime 70; at SystemTime 1130 the result
    /// -10 is clamped to 0 and triggers the timeout handling.
    /// </summary>
    private void UpdateLeftTime()
    {
        LessTime = _lessTotalTime - TimeManager.Instance.SystemTime;
    }

    public override void OnStart(bool isInit)
    {
        if (!isInit)
        {
            return;
        }
    }

    /// <summary>
    /// Open means player level is at least OpenLevel. This only ever unlocks the system in
    /// SystemUnLockMgr; relocking happens in IsTimeOut.
    /// </summary>
    private void UpdateSystemOpenState()
    {
        GameManager gm = GameManager.Instance;
        ExploreCopySetting cfg = GetExploreSetting();
        int needLever = cfg.OpenLevel;
        _isSystemOpen = (gm.MainPlayer.PlayerInfo.PlayerLevel >= needLever);
        if (_isSystemOpen)
        {
            gm.SystemUnLockMgr.UpdateSystemUnlockState(SystemType.Explore, true);
        }
    }

    /// <summary>
    /// Runs UpdateSystemOpenState first so that Tick starts counting once the deadline is set.
    /// </summary>
    private void ResExploreBaseInfo(Message msg)
    {
        ResExploreBaseInfoMessage exploreBaseInfo = msg as ResExploreBaseInfoMessage;
        UpdateSystemOpenState();
        _lastRoundAcotrList = exploreBaseInfo.GetLastRoundAcotrList();
        // Example: server LessTime 120 at SystemTime 1000 stores the deadline 1120.
        _lessTotalTime = exploreBaseInfo.LessTime + TimeManager.Instance.SystemTime;
        ChallengeTimes = exploreBaseInfo.ChallengeTimes;
        BoughtTimes = exploreBaseInfo.BoughtTimes;
        // LessTime is not recomputed in this method, so the logged value is the one from before
        // this message until the next tick.
        Debug.Log(string.Format("ResExploreBaseInfoMessage: LessTime {0} ChallengeTimes:{1}", LessTime, ChallengeTimes));
    }

    /// <summary>
    /// Rebuilds the whole explore state from the message, then notifies listeners through
    /// OnExploreInfoChangedEvent at the end.
    /// </summary>
    private void ResExplorePlayerInfo(Message msg)
    {
        ResExplorePlayerInfoMessage exploreInfo = msg as ResExplorePlayerInfoMessage;
        // Example: current 101, message 102 gives previous 101 and current 102. On the first
        // message previous is 0 and is then set to the new level, so both match.
        if (_curLevelId != exploreInfo.LevelId)
        {
            _preLevelId = _curLevelId;
        }
        _curLevelId = exploreInfo.LevelId;
        if (_preLevelId == 0)
        {
            _preLevelId = _curLevelId;
        }
        _eventEffectId = exploreInfo.EventEffectId;

        // Set to true when the message field is 0.
        IsOpenBossCase = exploreInfo.IsOpenBossCase == 0;
        CurSkipLessTimes = exploreInfo.SkipTimes;

        _isFirstFinish = exploreInfo.IsFirstFinishLevel == 1;
        _isLastLevelFinish = exploreInfo.IsLastLevelFinish == 1;

        // These lists are cleared and then most are replaced with new list objects from the
        // message, so any old reference a caller kept becomes empty.
        _fightList.Clear();
        _buffTipList.Clear();
        _experLevelList.Clear();
        _buffLevelList.Clear();
        _bossList.Clear();
        _tempList.Clear();
        _exploredList.Clear();
        _exploredList = exploreInfo.GetExploredList(); /*IsFinishExplored*/
        _fightList = exploreInfo.GetFightList();
        List<BuffTipBean> buffTipList = exploreInfo.GetBuffTipList();
        for (int j = 0; j < buffTipList.Count; j++)
        {
            _buffTipList.Add(new BuffTip(buffTipList[j], j));
        }
        _buffTipList.Sort(SortBuff);
        _experLevelList = exploreInfo.GetExperLevelList();
        _buffLevelList = exploreInfo.GetBuffLevelList();
        FinshCount = exploreInfo.GetExploredList().Count;
        // Clears the fighting team in place without recomputing fight ability or firing
        // OnFightCharacterChangedEvent.
        FightingCharacterList.Clear();
        // Any entry in the fight list means a run is in progress; this also affects GetCharaHp,
        // GetExploreHpState and the icon tip.
        IsInFight = _fightList.Count > 0;
        SetIconTip();
        foreach (CharcaterLeftHpBean chara in _fightList)
        {
            if (_tempList.Count >= ExploreMgr.MIN_CHARACTER_COUNT)
            {
                break;
            }
            //GetMaxHp太耗，而这个排序并没有排序后几位，就改为只判断LeftHp>0
            if (chara.LeftHp > 0 && chara.MaxHp > 0)
            {
                _tempList.Add(chara.CharacterId);
            }
        }

        _tempList.Clear();
        // Collects every character in the fight list in server order, whatever its HP, as the new
        // selection.
        foreach (CharcaterLeftHpBean chara in _fightList)
        {
            if (chara.MaxHp == 0 && Global.DEBUG)
            {
                Debug.LogWarning(string.Format("player:{0} maxHp is 0", chara.CharacterId));
            }
            if (Global.DEBUG)
            {
                UnityEngine.Debug.Log(string.Format("player:{0} leftHp:{1} maxHp:{2}", chara.CharacterId, chara.LeftHp, chara.MaxHp));
            }
            _tempList.Add(chara.CharacterId);
        }
        // The selection is copied, so reusing _tempList afterwards does not change it.
        UpdateSelectCharList(_tempList);

        _bossList = exploreInfo.GetBossList();
        Debug.Log(string.Format("ResExplorePlayerInfoMessage: _fightList{0} _bossList:{1} _curlevelId:{2}", _fightList.Count, _bossList.Count, _curLevelId));

        _bossName = exploreInfo.BossName;
        _bossLevel = exploreInfo.BossLevel;

        // Runs after the boss list, name and level are stored, because the enemy group is built
        // from them.
        UpdateOpponentFighterGroup();

        if (OnExploreInfoChangedEvent != null)
        {
            OnExploreInfoChangedEvent();
        }
    }

    /// <summary>
    /// Sorts higher BuffType first; within a type, server arrival order is kept through the stored
    /// index, since List.Sort alone is unstable.
    /// </summary>
    private int SortBuff(BuffTip a, BuffTip b)
    {
        if (a.info.BuffType == b.info.BuffType)
        {
            return a.index < b.index ? -1 : 1;
        }
        else
        {
            return a.info.BuffType > b.info.BuffType ? -1 : 1;
        }
    }

    /// <summary>
    /// Reuses the group's existing FighterMin objects by index. If there are more objects than
    /// bosses, the list is cleared and rebuilt. Example: 5 objects for 3 bosses means clear and
    /// create 3; 2 objects for 3 bosses means reuse 2 and append 1.
    /// </summary>
    private void UpdateOpponentFighterGroup()
    {
        List<CharcaterLeftHpBean> bossList = _bossList;
        List<FighterMin> tFighterList = _opponetFightGroup.FighterList;

        if (tFighterList.Count > bossList.Count)
        {
            tFighterList.Clear();
        }

        FighterMin fighter;
        for (int i = 0; i < bossList.Count; i++)
        {
            if (i < tFighterList.Count)
            {
                fighter = tFighterList[i];
            }
            else
            {
                fighter = new FighterMin();
                tFighterList.Add(fighter);
            }

            CharcaterLeftHpBean bossInfo = bossList[i];
            List<FightSkillInfo> skillList = bossInfo.GetPassiveSkills();
            int passiveSkillID = 0;
            int passiveSkillLevel = 0;
            // Only the first passive skill is used; a boss with none gets skill id 0 and level 0.
            if (skillList.Count == 0)
            {
                if (Global.DEBUG)
                {
                    Debug.LogWarning("(ExploreMgr)GetPassiveSkills is empty.");
                }
            }
            else
            {
                passiveSkillID = skillList[0].SkillId;
                passiveSkillLevel = skillList[0].SkillLevel;
            }
            fighter.Set(bossInfo.CharacterId, bossInfo.Stage, bossInfo.GrowthLevel, bossInfo.FightPower,
                passiveSkillID, passiveSkillLevel);
            tFighterList[i] = fighter;
        }

        _opponetFightGroup.SetFigherInfo(_bossLevel, _bossName);
        _opponetFightGroup.ClearSoulResonanceList();
    }

    private void ResExploreChangeActor(Message msg)
    {
        ResExploreChangeActorMessage exploreChangeActorMessage = msg as ResExploreChangeActorMessage;

        // An IsSuccess of 0 means the team change was accepted, which uses one challenge and fires
        // OnChallengeTimesChangedEvent through the setter.
        bool result = exploreChangeActorMessage.IsSuccess == 0;
        if (result)
        {
            ChallengeTimes--;
        }

        if (OnConfirmEnterMapEvnet != null)
        {
            OnConfirmEnterMapEvnet.Invoke(result);
        }
    }

    private void ResExploreRankInfo(Message msg)
    {
        ResExploreRankInfoMessage rankMsg = msg as ResExploreRankInfoMessage;
        _rankList = rankMsg.GetExploreRankList();
        if (OnRankListChangedEvent != null)
        {
            OnRankListChangedEvent();
        }
    }

    /// <summary>
    /// Result 0 means the purchase succeeded; the count of bought times is not changed here, only
    /// the event is raised.
    /// </summary>
    private void ResBuyExploreTimes(Message msg)
    {
        ResBuyExploreTimesMessage buyExploreMessage = msg as ResBuyExploreTimesMessage;

        if (OnRecieveBuyResultEvent != null)
        {
            OnRecieveBuyResultEvent.Invoke(buyExploreMessage.Result == 0);
        }
    }

    /// <summary>
    /// Replaces the executed-event tips with the message's list and notifies listeners.
    /// </summary>
    private void ResEventEeffectTipsInfo(Message msg)
    {
        ResEventEeffectTipsInfoMessage eventEeffectTipsInfoMessage = msg as ResEventEeffectTipsInfoMessage;
        _eventExcutedList.Clear();
        _eventExcutedList = eventEeffectTipsInfoMessage.GetEventEeffectTips();
        if (OnExcutedLevelEvent != null)
        {
            OnExcutedLevelEvent();
        }
    }

    /// <summary>
    /// The server result code is cast directly to ExploreSkipResult. One skip is counted as used
    /// whatever the result.
    /// </summary>
    private void ResExploreSkipResult(Message msg)
    {
        ResSkipUpLevelMessage skipUpResultMessage = msg as ResSkipUpLevelMessage;
        ExploreSkipResult skipResult = (ExploreSkipResult)skipUpResultMessage.Result;
        CurSkipLessTimes--;

        if (OnSkipUpResultEvent != null)
        {
            OnSkipUpResultEvent(skipResult);
        }
    }

    private void ReqExploreChangeActor(List<int> charIdList)
    {
        ReqExploreChangeActorMessage msgChangeTeam = new ReqExploreChangeActorMessage();
        msgChangeTeam.SetCharacterList(charIdList);
        Debug.Log(string.Format("ReqExploreChangeActorMessage:{0}", charIdList.Count));
        Singleton<UnityNetWork>.Instance.SendMessage(msgChangeTeam);
    }

    private void ReqBuyTimes(int needSoul)
    {
        ReqBuyExploreTimesMessage reqBuyExploreTimesMessage = new ReqBuyExploreTimesMessage();
        reqBuyExploreTimesMessage.Price = needSoul;
        Singleton<UnityNetWork>.Instance.SendMessage(reqBuyExploreTimesMessage);
    }

    private void ReqExploreGiverUp()
    {
        ReqExploreGiveUpMessage reqExploreGiveUpMessage = new ReqExploreGiveUpMessage();
        Singleton<UnityNetWork>.Instance.SendMessage(reqExploreGiveUpMessage);
    }

    private void ReqSkipLevel()
    {
        ReqSkipUpLevelMessage skipLevelMessage = new ReqSkipUpLevelMessage();
        skipLevelMessage.CurLevelId = CurLevelId;
        Singleton<UnityNetWork>.Instance.SendMessage(skipLevelMessage);
    }

    private void ReqExecuteEvent()
    {
        ReqExecuteEventMessage reqExecuteEventMessage = new ReqExecuteEventMessage();
        reqExecuteEventMessage.LevelId = CurLevelId;
        Singleton<UnityNetWork>.Instance.SendMessage(reqExecuteEventMessage);
    }

    /// <summary>
    /// Ignores the request once the selection holds MAX_CHARACTER_COUNT ids, and skips duplicates;
    /// no change event is fired.
    /// </summary>
    public void AddCharacter(int characterId)
    {
        if (_selectCharList.Count >= MAX_CHARACTER_COUNT)
        {
            return;
        }
        if (!_selectCharList.Contains(characterId))
        {
            _selectCharList.Add(characterId);
        }
    }

    /// <summary>
    /// Removes one occurrence if present; no change event is fired.
    /// </summary>
    public void RemoveCharacter(int characterId)
    {
        if (_selectCharList.Contains(characterId))
        {
            _selectCharList.Remove(characterId);
        }
    }

    /// <summary>
    /// Sends the selected team to the server only on Success; the reply in ResExploreChangeActor
    /// decides whether a challenge is used.
    /// </summary>
    public ExploreEnterMapResult ConfirmEnterMap()
    {
        ExploreEnterMapResult result = CanEnterMap();
        if (result == ExploreEnterMapResult.Success)
        {
            ReqExploreChangeActor(_selectCharList);
        }
        return result;
    }

    /// <summary>
    /// Loads the daily price list from config on first use only; the list is cached until OnLogin
    /// clears it.
    /// </summary>
    public List<int> GetBuyTimesList()
    {
        if (_buyTimeList.Count == 0)
        {
            ExploreCopySetting cfg = GetExploreSetting();
            int[] times = cfg.DailyPayTimes;
            foreach (int t in times)
            {
                _buyTimeList.Add(t);
            }
        }
        return _buyTimeList;
    }

    /// <summary>
    /// Returns 0 for id 0, 1 (full) whenever no run is in progress, else LeftHp divided by MaxHp; 0
    /// also when MaxHp is 0 or the id is not in the fight list. Example: LeftHp 300, MaxHp 1200
    /// gives 0.25.
    /// </summary>
    public float GetCharaHp(int charId)
    {
        if (charId == 0)
        {
            return 0;
        }

        if (!IsInFight)
        {
            return 1;
        }

        for (int i = 0; i < _fightList.Count; i++)
        {
            CharcaterLeftHpBean chara = _fightList[i];
            if (charId == chara.CharacterId)
            {
                if (chara.MaxHp == 0)
                {
                    if (Global.DEBUG)
                    {
                        Debug.LogWarning(string.Format("player:{0} maxHp is 0", chara.CharacterId));
                    }
                    return 0;
                }
                return (float)chara.LeftHp / chara.MaxHp;
            }
        }
        if (Global.DEBUG)
        {
            Debug.LogWarning(string.Format("failed to find charId:{0} in _fightList", charId));
        }
        return 0;
    }

    /// <summary>
    /// Same ratio as GetCharaHp but over the boss list and with no in-fight check, so it can be
    /// used outside a run.
    /// </summary>
    public float GetBossHp(int bossId)
    {
        if (bossId == 0)
        {
            return 0;
        }
        for (int i = 0; i < _bossList.Count; i++)
        {
            CharcaterLeftHpBean chara = _bossList[i];
            if (bossId == chara.CharacterId)
            {
                if (chara.MaxHp == 0)
                {
                    if (Global.DEBUG)
                    {
                        Debug.LogWarning(string.Format("boss:{0} maxHp is 0", chara.CharacterId));
                    }
                    return 0;
                }
                return (float)chara.LeftHp / chara.MaxHp;
            }
        }
        if (Global.DEBUG)
        {
            Debug.LogWarning(string.Format("failed to find bossId:{0} in _bossList", bossId));
        }
        return 0;
    }

    public bool isSelfRank(long playerId)
    {
        return GameManager.Instance.MainPlayer.PlayerInfo.PlayerId == playerId;
    }

    public RewardItem[] GetTreasureList()
    {
        return GetExploreSetting().RealBossReward;
    }

    /// <summary>
    /// Maps the HP state for value to a fixed number per state, or 0 if the state matches no case.
    /// </summary>
    public int GetHpColor(float value)
    {
        ExploreHpState state = GetExploreHpState(value);
        int result = 0;//探险UI用这个图片
        switch (state)
        {
            case ExploreHpState.Green:
                result = 68;
                break;
            case ExploreHpState.Yellow:
                result = 69;
                break;
            case ExploreHpState.Red:
                result = 70;
                break;
            default:
                break;
        }
        return result;
    }

    /// <summary>
    /// Walks the thresholds in order and returns the state for the first one the value reaches;
    /// falls back to Red when none match. Example: HpColor {6000, 3000, 0} and value 0.45: fails
    /// 0.6, passes 0.3, so Yellow.
    /// </summary>
    public ExploreHpState GetExploreHpState(float value)
    {
        ExploreHpState result = ExploreHpState.Red;
        // Outside a fight every character shows Green, whatever value is passed in.
        if (!IsInFight)
        {
            return ExploreHpState.Green;
        }
        // Order of entries matters: the first match wins, so thresholds are expected from highest
        // to lowest.
        int[] range = GetExploreSetting().HpColor;
        for (int i = 0; i < range.Length; i++)
        {
            // Thresholds are stored in ten-thousandths: 6000 becomes 0.6.
            if (value >= range[i] * 0.0001f)//确认了下代码配置可以配出小数点
            {
                result = (ExploreHpState)i;
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// BoughtTimes indexes the price list, so the next purchase costs the price at that position.
    /// Example: prices {50, 100, 200} and BoughtTimes 1 cost 100; BoughtTimes 3 equals the count
    /// and returns ExchangeTimeOut.
    /// </summary>
    public ExploreExchangeResult ReqBuyChallengeTimes()
    {
        List<int> timesPrice = GetBuyTimesList();
        if (BoughtTimes == timesPrice.Count)
        {
            return ExploreExchangeResult.ExchangeTimeOut;
        }
        MainPlayer player = GameManager.Instance.MainPlayer;
        // The price is cast to uint to compare with the player's Soul balance.
        uint price = (uint)timesPrice[BoughtTimes];
        if (player.PlayerInfo.Soul < price)
        {
            return ExploreExchangeResult.MoneyNotEnough;
        }
        ReqBuyTimes(timesPrice[BoughtTimes]);
        return ExploreExchangeResult.Success;
    }

    public void ReqGiverUp()
    {
        ReqExploreGiverUp();
    }

    public void ReqExecute()
    {
        ReqExecuteEvent();
    }

    public ExploreSkipResult ReqSkipUp()
    {
        ExploreSkipResult canSkipResult = CanSkip();
        if (canSkipResult == ExploreSkipResult.Success)
        {
            ReqSkipLevel();
        }
        return canSkipResult;
    }

    /// <summary>
    /// Checks run in this order: system open, time left, team size between 3 and 9, then challenges
    /// left.
    /// </summary>
    public ExploreEnterMapResult CanEnterMap()
    {
        if (!_isSystemOpen)
        {
            return ExploreEnterMapResult.SystemLocked;
        }
        if (LessTime == 0)
        {
            return ExploreEnterMapResult.InvalidTime;
        }
        if (_selectCharList.Count < MIN_CHARACTER_COUNT)
        {
            return ExploreEnterMapResult.NotEnoughChar;
        }
        if (_selectCharList.Count > MAX_CHARACTER_COUNT)
        {
            return ExploreEnterMapResult.ExceedChar;
        }
        // With no challenges left, the result tells apart "all purchases used" (ExchangeTimeOut)
        // from "challenges can still be bought" (NoTimes).
        List<int> timesPrice = GetBuyTimesList();
        if (ChallengeTimes == 0)
        {
            if (BoughtTimes == timesPrice.Count)
            {
                return ExploreEnterMapResult.ExchangeTimeOut;
            }
            return ExploreEnterMapResult.NoTimes;
        }
        return ExploreEnterMapResult.Success;
    }

    /// <summary>
    /// A finished last level takes priority; otherwise enough living fighters are needed to
    /// continue.
    /// </summary>
    public ExploreAutoEnter CanEnterNext()
    {
        if (IsLastLevelFinish)
        {
            return ExploreAutoEnter.LastLevel;
        }
        if (!IsHaveEnoughtChar())
        {
            return ExploreAutoEnter.NotEnoughChar;
        }
        return ExploreAutoEnter.Success;
    }

    /// <summary>
    /// Counts fight-list characters with LeftHp above 0. Example: 4 characters with 2 alive gives
    /// 2, below the minimum of 3, so false.
    /// </summary>
    private bool IsHaveEnoughtChar()
    {
        int count = 0;
        foreach (CharcaterLeftHpBean chara in _fightList)
        {
            if (chara.LeftHp > 0)
            {
                count++;
            }
        }
        if (count < MIN_CHARACTER_COUNT)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Checks the fighting team, not the UI selection, and requires a config row for the current
    /// level; player health must cover that level's HealthCost.
    /// </summary>
    public ExploreEnterFightResult CanEnterFight()
    {
        if (!_isSystemOpen)
        {
            return ExploreEnterFightResult.SystemLocked;
        }
        if (_selfCharacterList.Count < MIN_CHARACTER_COUNT)
        {
            return ExploreEnterFightResult.NotEnoughChar;
        }
        ExploreCopyConfig cfg = GetExploreCopyConfig(CurLevelId);
        if (cfg == null)
        {
            return ExploreEnterFightResult.InvalidLevel;
        }
        if (GameManager.Instance.MainPlayer.PlayerInfo.Health < cfg.HealthCost)
        {
            return ExploreEnterFightResult.HealthNotEnough;
        }
        if (_isInBattle)
        {
            return ExploreEnterFightResult.InFight;
        }
        return ExploreEnterFightResult.Success;
    }

    /// <summary>
    /// Checks run in order: the level allows skipping (IsSkip not 0), skips remain, then health
    /// covers SkipHealthCost.
    /// </summary>
    public ExploreSkipResult CanSkip()
    {
        GameManager gm = GameManager.Instance;
        ExploreCopyConfig cfg = GetExploreCopyConfig(CurLevelId);
        if (cfg.IsSkip == 0)
        {
            return ExploreSkipResult.CanNotSkip;
        }
        if (CurSkipLessTimes <= 0)
        {
            return ExploreSkipResult.TimeOut;
        }
        ExploreCopySetting skipCfg = GetExploreSetting();
        if (gm.MainPlayer.PlayerInfo.Health < skipCfg.SkipHealthCost)
        {
            return ExploreSkipResult.HealthNotEnough;
        }

        return ExploreSkipResult.Success;
    }

    /// <summary>
    /// Returns the first matching entry, or null with a debug warning when the level has no event
    /// info.
    /// </summary>
    public LevelEventInfo GetLevelEventInfo(int levelId)
    {
        foreach (LevelEventInfo levelEvent in _experLevelList)
        {
            if (levelId == levelEvent.LevelId)
            {
                return levelEvent;
            }
        }
        if (Global.DEBUG)
        {
            Debug.LogWarning(string.Format("Failed to GetLevelEventInfo levelId:{0}", levelId));
        }
        return null;
    }

    /// <summary>
    /// Builds up to three lines: when condition one is set, a line for branch one and a line for
    /// the normal branch, each prefixed by that level's CopyLetter; when condition two is set, a
    /// line for branch two. Returns the shared _tempStrList.
    /// </summary>
    public List<string> GetForkTipsList(int levelId)
    {
        _tempStrList.Clear();
        StringBuilder sb = Global.defaultStringBuilder2;
        sb.Clear();
        ExploreCopyConfig cfg = GetExploreCopyConfig(levelId);

        if (cfg.ForkConditionOneTextID != 0)
        {
            sb.Append(GetExploreCopyConfig(cfg.AccessOne).CopyLetter).Append(": ").Append(LanUtil.GetLanStr(cfg.ForkConditionOneTextID));
            _tempStrList.Add(sb.ToString());
            sb.Clear();
            sb.Append(GetExploreCopyConfig(cfg.NormalAccess).CopyLetter).Append(": ").Append(LanUtil.GetLanStr(cfg.OtherAccessTextID));
            _tempStrList.Add(sb.ToString());
        }
        sb.Clear();
        // Condition two is checked on its own, so a level can give 0, 1, 2 or 3 lines.
        if (cfg.ForkConditionTwoTextID != 0)
        {
            sb.Append(GetExploreCopyConfig(cfg.AccessTwo).CopyLetter).Append(": ").Append(LanUtil.GetLanStr(cfg.ForkConditionTwoTextID));
            _tempStrList.Add(sb.ToString());
        }
        return _tempStrList;
    }

    /// <summary>
    /// Same lines as GetForkTipsList without the CopyLetter prefix; also returns the shared
    /// _tempStrList.
    /// </summary>
    public List<string> GetMapForkTipsList(int levelId)
    {
        _tempStrList.Clear();
        StringBuilder sb = Global.defaultStringBuilder2;
        sb.Clear();
        ExploreCopyConfig cfg = GetExploreCopyConfig(levelId);

        if (cfg.ForkConditionOneTextID != 0)
        {
            sb.Append(LanUtil.GetLanStr(cfg.ForkConditionOneTextID));
            _tempStrList.Add(sb.ToString());
            sb.Clear();
            sb.Append(LanUtil.GetLanStr(cfg.OtherAccessTextID));
            _tempStrList.Add(sb.ToString());
        }
        sb.Clear();
        if (cfg.ForkConditionTwoTextID != 0)
        {
            sb.Append(LanUtil.GetLanStr(cfg.ForkConditionTwoTextID));
            _tempStrList.Add(sb.ToString());
        }
        return _tempStrList;
    }

    /// <summary>
    /// Branch ids that are not 0 come first, then NormalAccess, which is always added last. Returns
    /// the shared _tempList.
    /// </summary>
    public List<int> GetForkIdList(int levelId)
    {
        _tempList.Clear();
        ExploreCopyConfig cfg = GetExploreCopyConfig(levelId);
        if (cfg.AccessOne != 0)
        {
            _tempList.Add(cfg.AccessOne);
        }
        if (cfg.AccessTwo != 0)
        {
            _tempList.Add(cfg.AccessTwo);
        }
        _tempList.Add(cfg.NormalAccess);
        return _tempList;
    }

    /// <summary>
    /// Returns the rate of the first SkipCondition bracket whose minLev to maxLev range, both ends
    /// included, holds the player level. Example: bracket 10 to 20 matches level 20. Returns 0 if
    /// the level has no config or no bracket matches.
    /// </summary>
    public int GetLevelSkipRate(int levelId)
    {
        ExploreCopyConfig cfg = GetExploreCopyConfig(levelId);
        if (cfg == null)
        {
            return 0;
        }
        SkipUpInfo[] configs = cfg.SkipCondition;
        int playerLevel = GameManager.Instance.MainPlayer.PlayerInfo.PlayerLevel;
        for (int i = 0; i < configs.Length; i++)
        {
            SkipUpInfo info = configs[i];
            // Brackets are checked in config order, so with overlapping brackets the earlier one
            // wins.
            if (playerLevel >= info.minLev && playerLevel <= info.maxLev)
            {
                return info.rate;
            }
        }
        if (Global.DEBUG)
        {
            Debug.LogWarning(string.Format("Failed to GetLevelSkipRate {0}", levelId));
        }
        return 0;
    }

    /// <summary>
    /// Formats the result text for one executed event from its config and parameter lists and
    /// records which characters died or were revived. The type checks are separate ifs, so a type
    /// not listed gives an empty string. ShowDeathOrReliveEffEvent fires on every call.
    /// </summary>
    public string GetEventResult(ExploreEventType type, TipsInfoBean tipInfo)
    {
        string result = string.Empty;
        ExploreCopyEventConfig cfg = GetExploreCopyEventConfig(tipInfo.TargetId);
        string baseText = LanUtil.GetLanStr(cfg.EventResultTextID);
        List<int> paramOne = tipInfo.GetParamOneList();
        List<int> paramTwo = tipInfo.GetParamTwoList();
        string charType = GetCharType(cfg.EffectType);
        string charName = GetCharName(paramOne);
        bool isBuff = cfg.BuffOrDeBuff == 1;
        // With no affected characters the no-result text gets the character type label; otherwise
        // the names are formatted and the ids go to the relive list for buffs or the death list
        // otherwise.
        if (type == ExploreEventType.RodomChar)
        {
            if (paramOne.Count == 0)
            {
                result = string.Format(LanUtil.GetLanStr(cfg.EventResultNoTextID), charType);
            }
            else
            {
                result = string.Format(baseText, charName);

                if (isBuff)
                {
                    _charReliveList = paramOne;
                }
                else
                {
                    _charDeathList = paramOne;
                }
            }
        }
        if (type == ExploreEventType.HpKill)
        {
            result = string.Format(baseText, charName);
            _charDeathList = paramOne;
        }
        // Buffs format the count of affected characters; a debuff with killed characters formats
        // both counts and records the killed ids as deaths; otherwise the no-result text gets the
        // affected count.
        if (type == ExploreEventType.HpRecovery || type == ExploreEventType.CharHpChange)
        {
            if (isBuff)
            {
                result = string.Format(baseText, paramOne.Count);
            }
            else if (paramTwo.Count != 0)
            {
                result = string.Format(baseText, paramOne.Count, paramTwo.Count);
                _charDeathList = paramTwo;
            }
            else
            {
                result = string.Format(LanUtil.GetLanStr(cfg.EventResultNoTextID), paramOne.Count);
            }
        }
        if (type == ExploreEventType.HpChange)
        {
            result = string.Format(baseText, paramOne.Count);
        }
        if (type == ExploreEventType.ClearBuff)
        {
            if (paramOne.Count != 0)
            {
                result = string.Format(baseText, paramOne.Count);
            }
            else
            {
                result = LanUtil.GetLanStr(cfg.EventResultNoTextID);
            }
        }
        if (type == ExploreEventType.CharAttChange)
        {
            result = baseText;
        }
        // Raised after the lists are updated so listeners can read CharReliveList and
        // CharDeathList.
        if (ShowDeathOrReliveEffEvent != null)
        {
            ShowDeathOrReliveEffEvent();
        }

        return result;
    }

    /// <summary>
    /// Maps effect types 0 to 4 to a fixed label; any other value gives an empty string.
    /// </summary>
    private string GetCharType(int type)
    {
        string resultStr = string.Empty;
        switch (type)
        {
            case 0:
                resultStr = "任意";
                break;
            case 1:
                resultStr = "力";
                break;
            case 2:
                resultStr = "技";
                break;
            case 3:
                resultStr = "控";
                break;
            case 4:
                resultStr = "极";
                break;
            default:
                break;
        }
        return resultStr;
    }

    /// <summary>
    /// Joins the localized names of the given character ids with commas; an empty list gives an
    /// empty string. Uses the shared string builder, so the text is copied out with ToString before
    /// returning.
    /// </summary>
    private string GetCharName(List<int> charIdList)
    {
        StringBuilder sb = Global.defaultStringBuilder2;
        sb.Clear();
        MainPlayer mainPlayer = GameManager.Instance.MainPlayer;
        for (int i = 0; i < charIdList.Count; i++)
        {
            if (i > 0)
            {
                sb.Append(",");
            }
            CharacterConfig charConfig = Singleton<ConfigManager>.Instance.Character.GetConfigById(charIdList[i]);
            sb.Append(LanUtil.GetLanStr(charConfig.Name));
        }
        return sb.ToString();
    }

    /// <summary>
    /// Runs from the LessTime setter only when the value changes, so this relocks the system and
    /// fires OnTimeOutEvent once, when the time first reaches 0.
    /// </summary>
    private void IsTimeOut()
    {
        if (LessTime == 0)
        {
            GameManager gm = GameManager.Instance;
            gm.SystemUnLockMgr.UpdateSystemUnlockState(SystemType.Explore, false);
            if (OnTimeOutEvent != null)
            {
                OnTimeOutEvent();
            }
        }
    }

    /// <summary>
    /// The icon tip shows while a run is in progress or any challenge remains.
    /// </summary>
    private void SetIconTip()
    {
        IsShowIconTip = IsInFight || ChallengeTimes > 0;
    }

    /// <summary>
    /// All global Explore settings live in the config row with id 1.
    /// </summary>
    public static ExploreCopySetting GetExploreSetting()
    {
        return Singleton<ConfigManager>.Instance.ExploreCopySetting.GetConfigById(1);
    }

    public static ExploreCopyConfig GetExploreCopyConfig(int id)
    {
        return Singleton<ConfigManager>.Instance.ExploreCopyConfig.GetConfigById(id);
    }

    public static ExploreCopyEventConfig GetExploreCopyEventConfig(int id)
    {
        return Singleton<ConfigManager>.Instance.ExploreCopyEventConfig.GetConfigById(id);
    }

    /// <summary>
    /// Pairs a server buff tip with its arrival position so SortBuff can keep server order within a
    /// BuffType.
    /// </summary>
    public struct BuffTip
    {
        public int index;
        public BuffTipBean info;

        public BuffTip(BuffTipBean info, int index)
        {
            this.index = index;
            this.info = info;
        }
    }
}
