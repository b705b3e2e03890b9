using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Arena (知己风暴): the player's rank and fights left, the three opponents offered, the fight
/// cooldown and the settle countdown. Cooldowns are kept as end times on TimeManager.SystemTime and
/// recounted every second while the player is in the arena.
/// </summary>
public class ArenaMgr : GameSystem
{
    public enum ArenaInfoType
    {
        Base,
        OpponentList,
        PlayerArenaInfo,
    }

    /// <summary>
    /// The server reports the same numbers as error ids of SystemType.Arena.
    /// </summary>
    public enum ArenaFailType
    {
        None = 0,
        SystemLocked = 1,
        Cooling = 2,
        ExceedMaxCount = 3,
        TeamLocked = 4,
    }

    /// <summary>
    /// Discounts are on a 10000 scale, so 10000 is the full price.
    /// </summary>
    private const int FULL_PRICE = 10000;

    public event Callback<ArenaInfoType> OnArenaInfoChangedEvent;
    public event Callback OnArenaCdUpdateEvent;
    public event Callback OnFightCharacterChangedEvent;
    public event Callback OnCurOpponentChangedEvent;
    public event Callback OnArenaSettleTickEvent;
    public event Callback OnWinTimesChangedEvent;
    public event Callback OnArenaRewardEvent;
    public event Callback OnAddTimesDiscountChangedEvent;
    public event Callback OnDefendLogChangedEvent;

    private ArenaInfo _selfArenaInfo;
    private List<ArenaOpponentInfo> _curOpponentList = new List<ArenaOpponentInfo>();
    private List<int> _fightingCharacterList = new List<int>();
    private FighterGroup _opponetFightGroup = new FighterGroup(FighterGroupType.Enemy);
    private List<ItemInfo> _arenaReward = new List<ItemInfo>();
    private List<ArenaDefendInfo> _defendLogList = new List<ArenaDefendInfo>();
    private float _fightCDEndTime;
    private float _fightCD;
    private float _settleEndTime;
    private float _arenaSettleCD;
    private int _totalWinTimes;
    private int _buyTimes;
    private int _addTimesDiscount = FULL_PRICE;
    private TimerEvent _timer;
    private long _opponentId;
    private bool _isFightRequested;

    public override void Init()
    {
        Protocol protocol = Singleton<UnityNetWork>.Instance.Protocol;
        protocol.OnResArenaInfoMessage += ResArenaInfo;
        protocol.OnResArenaOpponentListMessage += ResArenaOpponentList;
        protocol.OnResArenaRewardMessage += ResArenaReward;
        protocol.OnResArenaFightMessage += ResArenaFight;
        Singleton<GameManager>.Instance.Battle.OnBattleFinishedEvent += OnBattleFinished;
        protocol.OnResArenaDefendLogMessage += ResArenaDefendLog;
        Singleton<GameManager>.Instance.MainPlayer.OnPlayerAttributeChangedEvent += OnPlayerAttributeChanged;

        CampMgr campMgr = Singleton<GameManager>.Instance.CampMgr;
        campMgr.OnActivitiesChangeEvent += OnActivitiesChange;
        campMgr.OnActivityChangeEvent += OnActivityChange;
    }

    public override void OnLogin(bool isInit)
    {
        // A request lost with the connection waits no more.
        _isFightRequested = false;
        if (isInit == false)
            return;
        _selfArenaInfo = null;
        _curOpponentList.Clear();
        _fightingCharacterList.Clear();
        _arenaReward.Clear();
        _defendLogList.Clear();
        _fightCDEndTime = 0;
        _fightCD = 0;
        _settleEndTime = 0;
        _arenaSettleCD = 0;
        _totalWinTimes = 0;
        _buyTimes = 0;
    }

    public override void OnStart(bool isInit)
    {
        UpdateSystemUnlockState();
    }

    public override void OnLogout()
    {
        CancelTimer();
    }

    /// <summary>
    /// The arena opens at ArenaSetting.Level.
    /// </summary>
    private void UpdateSystemUnlockState()
    {
        GameManager gameMgr = Singleton<GameManager>.Instance;
        bool isUnlock = gameMgr.MainPlayer.PlayerInfo.PlayerLevel >= ArenaSetting.Level;
        gameMgr.SystemUnLockMgr.UpdateSystemUnlockState(SystemType.Arena, isUnlock);
    }

    private void OnPlayerAttributeChanged(PlayerAttributeType type, int changeValue)
    {
        if (type == PlayerAttributeType.Level)
        {
            UpdateSystemUnlockState();
        }
    }

    public override void Destroy()
    {
        UnityNetWork unity = Singleton<UnityNetWork>.Instance;
        if (unity != null)
        {
            Protocol protocol = unity.Protocol;
            protocol.OnResArenaInfoMessage -= ResArenaInfo;
            protocol.OnResArenaOpponentListMessage -= ResArenaOpponentList;
            protocol.OnResArenaRewardMessage -= ResArenaReward;
            protocol.OnResArenaFightMessage -= ResArenaFight;
            protocol.OnResArenaDefendLogMessage -= ResArenaDefendLog;
        }
        GameManager gameMgr = Singleton<GameManager>.Instance;
        if (gameMgr != null)
        {
            gameMgr.MainPlayer.OnPlayerAttributeChangedEvent -= OnPlayerAttributeChanged;
            gameMgr.CampMgr.OnActivitiesChangeEvent -= OnActivitiesChange;
            gameMgr.CampMgr.OnActivityChangeEvent -= OnActivityChange;
        }
        CancelTimer();
    }

    #region Property
    public static ArenaSetting ArenaSetting
    {
        get { return Singleton<ConfigManager>.Instance.ArenaSetting.GetConfigById(1); }
    }

    /// <summary>
    /// Null until the first ResArenaInfoMessage.
    /// </summary>
    public ArenaInfo SelfArenaInfo
    {
        get { return _selfArenaInfo; }
    }

    public List<ArenaOpponentInfo> CurOpponetList
    {
        get { return _curOpponentList; }
    }

    public List<int> FightingCharacterList
    {
        get { return _fightingCharacterList; }
    }

    /// <summary>
    /// The team of the opponent chosen last by SelectOpponent.
    /// </summary>
    public FighterGroup OpponetFightGroup
    {
        get { return _opponetFightGroup; }
    }

    public List<ItemInfo> ArenaReward
    {
        get { return _arenaReward; }
    }

    /// <summary>
    /// The last defences against other players, newest first.
    /// </summary>
    public List<ArenaDefendInfo> DefendLogList
    {
        get { return _defendLogList; }
    }

    /// <summary>
    /// Seconds left of the fight cooldown.
    /// </summary>
    public float FightCD
    {
        get { return _fightCD; }
    }

    /// <summary>
    /// Seconds left until the ranking is settled.
    /// </summary>
    public float ArenaSettleCD
    {
        get { return _arenaSettleCD; }
    }

    public int TotalWinTimes
    {
        get { return _totalWinTimes; }
    }

    /// <summary>
    /// Sum of the fight abilities of the player's arena team.
    /// </summary>
    public float PlayerFightAbility
    {
        get
        {
            MainPlayer mainPlayer = Singleton<GameManager>.Instance.MainPlayer;
            float ability = 0;
            for (int i = 0; i < _fightingCharacterList.Count; i++)
            {
                Character character = mainPlayer.GetCharacterById(_fightingCharacterList[i]);
                if (character != null)
                {
                    ability += character.FightAbility;
                }
            }
            return ability;
        }
    }

    /// <summary>
    /// Soul price of the next bought fight: the price for the number already bought today (the last
    /// price once past the list), with the running discount activity applied.
    /// </summary>
    public int AddTimesCost
    {
        get
        {
            int[] costs = ArenaSetting.AddTimesCost;
            int index = Mathf.Min(_buyTimes, costs.Length - 1);
            return MathUtil.RoundToInt(costs[index] * _addTimesDiscount * 0.0001f);
        }
    }
    #endregion

    public static int GetFightAbility(List<ArenaFightCharacterInfo> characterInfos)
    {
        int ability = 0;
        for (int i = 0; i < characterInfos.Count; i++)
        {
            ability += characterInfos[i].FightPower;
        }
        return ability;
    }

    /// <summary>
    /// Asks for the arena state and starts the one-second countdown tick.
    /// </summary>
    public void EnterArena()
    {
        Singleton<UnityNetWork>.Instance.SendMessage(new ReqArenaInfoMessage());
        CancelTimer();
        _timer = Singleton<TimerEventMgr>.Instance.Add(0f, Tick, 0, 1f, TimeType.Unscaled);
    }

    public void ExitArena()
    {
        CancelTimer();
    }

    public void ReqDefendLog()
    {
        Singleton<UnityNetWork>.Instance.SendMessage(new ReqArenaDefendLogMessage());
    }

    public void RefreshOpponentList()
    {
        Singleton<UnityNetWork>.Instance.SendMessage(new ReqRefreshArenaOpponentMessage());
    }

    /// <summary>
    /// Fights left come before the cooldown, so a player with none left is offered to buy one even
    /// while cooling. The cooldown is only checked when checkCd is true.
    /// </summary>
    public ArenaFailType CheckCanStartBattle(bool checkCd)
    {
        if (!Singleton<GameManager>.Instance.SystemUnLockMgr.IsSystemUnlock(SystemType.Arena, 0))
        {
            return ArenaFailType.SystemLocked;
        }
        if (_selfArenaInfo == null || _selfArenaInfo.LeftCount <= 0)
        {
            return ArenaFailType.ExceedMaxCount;
        }
        if (checkCd && _fightCD > 0)
        {
            return ArenaFailType.Cooling;
        }
        return ArenaFailType.None;
    }

    /// <summary>
    /// Makes the opponent's team the enemy group for the next battle. An id not in the current
    /// list is ignored.
    /// </summary>
    public void SelectOpponent(long playerId)
    {
        ArenaOpponentInfo opponent = null;
        for (int i = 0; i < _curOpponentList.Count; i++)
        {
            if (_curOpponentList[i].PlayerId == playerId)
            {
                opponent = _curOpponentList[i];
                break;
            }
        }
        if (opponent == null)
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning(string.Format("SelectOpponent failed playerId:{0}", playerId));
            }
            return;
        }
        _opponentId = playerId;
        UpdateOpponentFighterGroup(opponent);
        if (OnCurOpponentChangedEvent != null)
            OnCurOpponentChangedEvent();
    }

    /// <summary>
    /// False when the player has too little soul; otherwise the request is sent.
    /// </summary>
    public bool ClearCDTime()
    {
        if (Singleton<GameManager>.Instance.MainPlayer.PlayerInfo.Soul < ArenaSetting.FightNowCost)
        {
            return false;
        }
        Singleton<UnityNetWork>.Instance.SendMessage(new ReqClearArenaCdMessage());
        return true;
    }

    /// <summary>
    /// False when the player has too little soul; otherwise the request is sent.
    /// </summary>
    public bool AddArenaFightCount()
    {
        if (Singleton<GameManager>.Instance.MainPlayer.PlayerInfo.Soul < AddTimesCost)
        {
            return false;
        }
        Singleton<UnityNetWork>.Instance.SendMessage(new ReqBuyArenaFightCountMessage());
        return true;
    }

    private void UpdateOpponentFighterGroup(ArenaOpponentInfo opponent)
    {
        List<FighterMin> fighterList = _opponetFightGroup.FighterList;
        fighterList.Clear();
        List<ArenaFightCharacterInfo> characterInfos = opponent.GetOppoCharacterInfos();
        for (int i = 0; i < characterInfos.Count; i++)
        {
            ArenaFightCharacterInfo info = characterInfos[i];
            FighterMin fighter = new FighterMin();
            fighter.Set(info.CharacterId, info.CharacterStageLevel, info.GrowthLevel, info.FightPower, 0, 0);
            fighterList.Add(fighter);
        }
        _opponetFightGroup.SetFigherInfo(opponent.PlayerLevel, opponent.PlayerName);
        _opponetFightGroup.ClearSoulResonanceList();
    }

    #region Tick
    private void Tick()
    {
        // Nothing to count before the arena state arrives.
        if (_selfArenaInfo == null)
            return;
        UpdateLeftTime();

        if (OnArenaCdUpdateEvent != null)
            OnArenaCdUpdateEvent();
        if (OnArenaSettleTickEvent != null)
            OnArenaSettleTickEvent();
    }

    private void UpdateLeftTime()
    {
        float now = Singleton<TimeManager>.Instance.SystemTime;
        _fightCD = Mathf.Max(0, _fightCDEndTime - now);
        _arenaSettleCD = Mathf.Max(0, _settleEndTime - now);
    }

    private void CancelTimer()
    {
        if (_timer != null)
        {
            _timer.Cancel();
            _timer = null;
        }
    }
    #endregion

    #region Camp
    private void OnActivitiesChange()
    {
        UpdateAddTimesDiscount();
    }

    private void OnActivityChange(CampType type)
    {
        if (type == CampType.ArenaBuyTimesCostDiscount)
        {
            UpdateAddTimesDiscount();
        }
    }

    /// <summary>
    /// Listeners hear only real changes in the discount.
    /// </summary>
    private void UpdateAddTimesDiscount()
    {
        int discount = Singleton<GameManager>.Instance.CampMgr.GetOpenedSystemParam(CampType.ArenaBuyTimesCostDiscount, -1);
        if (discount == -1)
        {
            discount = FULL_PRICE;
        }
        if (discount == _addTimesDiscount)
            return;
        _addTimesDiscount = discount;
        if (OnAddTimesDiscountChangedEvent != null)
            OnAddTimesDiscountChangedEvent();
    }
    #endregion

    #region Fight
    /// <summary>
    /// Asks to fight the selected opponent; the fight starts when the server agrees.
    /// </summary>
    public void ReqArenaFight()
    {
        // Once: a second request while the first waits would spoil the fight it starts.
        if (_isFightRequested)
        {
            return;
        }
        _isFightRequested = true;
        ReqArenaFightMessage req = new ReqArenaFightMessage();
        req.OpponentId = _opponentId;
        Singleton<UnityNetWork>.Instance.SendMessage(req);
    }

    private void ResArenaFight(Message msg)
    {
        ResArenaFightMessage message = msg as ResArenaFightMessage;
        _isFightRequested = false;
        BattleMgr battleMgr = Singleton<GameManager>.Instance.Battle;
        if (message.ReturnInfo != 0 || message.OpponentId != _opponentId)
        {
            battleMgr.InvalidBattle();
            return;
        }
        battleMgr.EnemyList.AddRange(message.EnemyList);
        if (!battleMgr.StartBattle(BattleSystemType.Arena, ArenaSetting.UseLevel, _fightingCharacterList, ArenaSetting.TimeLimit))
        {
            battleMgr.EnemyList.Clear();
        }
    }

    private void OnBattleFinished(bool isSuccess)
    {
        if (Singleton<GameManager>.Instance.Battle.CurBattleSystemType != BattleSystemType.Arena)
        {
            return;
        }
        ReqArenaFightResultMessage req = new ReqArenaFightResultMessage();
        req.OpponentId = _opponentId;
        req.IsWin = isSuccess;
        Singleton<UnityNetWork>.Instance.SendMessage(req);
    }
    #endregion

    #region Net
    private void ResArenaInfo(Message msg)
    {
        ResArenaInfoMessage message = msg as ResArenaInfoMessage;
        float now = Singleton<TimeManager>.Instance.SystemTime;
        _selfArenaInfo = message.SelfInfo;
        _fightCDEndTime = now + message.FightCD;
        _settleEndTime = now + message.SettleLeftTime;
        UpdateLeftTime();
        _buyTimes = message.BuyTimes;
        bool isWinTimesChanged = _totalWinTimes != message.TotalWinTimes;
        _totalWinTimes = message.TotalWinTimes;
        _fightingCharacterList.Clear();
        _fightingCharacterList.AddRange(message.FightCharacterList);

        if (OnArenaInfoChangedEvent != null)
            OnArenaInfoChangedEvent(ArenaInfoType.Base);
        if (OnFightCharacterChangedEvent != null)
            OnFightCharacterChangedEvent();
        if (OnArenaCdUpdateEvent != null)
            OnArenaCdUpdateEvent();
        if (isWinTimesChanged && OnWinTimesChangedEvent != null)
            OnWinTimesChangedEvent();
    }

    private void ResArenaOpponentList(Message msg)
    {
        ResArenaOpponentListMessage message = msg as ResArenaOpponentListMessage;
        _curOpponentList.Clear();
        _curOpponentList.AddRange(message.OpponentList);
        if (OnArenaInfoChangedEvent != null)
            OnArenaInfoChangedEvent(ArenaInfoType.OpponentList);
    }

    private void ResArenaReward(Message msg)
    {
        ResArenaRewardMessage message = msg as ResArenaRewardMessage;
        _arenaReward.Clear();
        _arenaReward.AddRange(message.RewardList);
        _totalWinTimes = message.TotalWinTimes;
        if (OnWinTimesChangedEvent != null)
            OnWinTimesChangedEvent();
        if (OnArenaRewardEvent != null)
            OnArenaRewardEvent();
    }

    private void ResArenaDefendLog(Message msg)
    {
        ResArenaDefendLogMessage message = msg as ResArenaDefendLogMessage;
        _defendLogList.Clear();
        _defendLogList.AddRange(message.DefendList);
        if (OnDefendLogChangedEvent != null)
            OnDefendLogChangedEvent();
    }
    #endregion
}
