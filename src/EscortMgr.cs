/*
 * Runs the escort system. It holds the server's escort details and the carts on the road, timing
 * each cart's trip on the local clock. It sends refresh, start and rob requests, and runs a rob
 * battle once the server replies. A timer started in Init raises TickEvent so listeners can redraw
 * the carts. OnBattleFinished reports a result only for a battle that ResEscortRob started.
 */
using System.Collections.Generic;
using SPacket;

/// <summary>
/// 穿越断界系统管理器
/// </summary>
public class EscortMgr : GameSystem
{
    /// <summary>
    /// ReqStartTransport's result; its checks run in the order listed after Success.
    /// </summary>
    public enum EscortGo
    {
        Success,
        NotEnoughChar,
        EscoerNotEnough,
    }

    /// <summary>
    /// ReqRefreshStar's result; the max-star check comes before the cost check.
    /// </summary>
    public enum LevelUpStarResult
    {
        Success,
        MaxStar,
        SoulNotEnough,
    }

    /// <summary>
    /// ReqCragoDetail's result; the team check comes before the rob-count check.
    /// </summary>
    public enum RobCargo
    {
        Success,
        NoTeam,
        VitNotEnough,
    }

    /// <summary>
    /// The server's Mode integer is cast to this enum, so Add is 0 and Remove is 1.
    /// </summary>
    public enum CargoUpdateMode
    {
        Add,
        Remove,
    }

    /// <summary>
    /// A cart on the road; the trip's start is kept on the local clock.
    /// </summary>
    public class EscortPlayer
    {
        public EscortPlayerInfo Info;
        /// <summary>
        /// SystemTime minus the server's Elapsed at the time the cart was received;
        /// GetEscortPercent measures the trip from here.
        /// </summary>
        public float StartTime;
    }

    /// <summary>
    /// Number of road lines; GetRoadLine wraps indexes onto them.
    /// </summary>
    public const int ROAD_LINE_COUNT = 3;

    private EscortDetailInfo _detailInfo = new EscortDetailInfo();
    /// <summary>
    /// Rebuilt by ResEscortInfo and edited one cart at a time by ResEscortPlayer. GetPlayerIndex
    /// returns positions in this list.
    /// </summary>
    private List<EscortPlayer> _cargoDetailInfo = new List<EscortPlayer>();
    /// <summary>
    /// Sent as a copy with the start request.
    /// </summary>
    private List<int> _soulResonanceIds = new List<int>();
    private List<int> _team = new List<int>();
    /// <summary>
    /// Filled from the rob reply before the battle starts.
    /// </summary>
    private List<RewardItem> _robReward = new List<RewardItem>();
    private bool _isBattleSuccess;
    /// <summary>
    /// True only while a battle started by a rob is running.
    /// </summary>
    private bool _isInBattle;
    /// <summary>
    /// The robbed cart's owner, sent back with the battle result.
    /// </summary>
    private long _robPlayerId;
    private TimerEvent _timer;

    public event Callback InitEvent;
    public event Callback RefeshStartNumEvent;
    public event Callback TickEvent;
    public event Callback RefeshPlayersEvent;
    /// <summary>
    /// Carries the player id and mode; the flag is always false here.
    /// </summary>
    public event Callback<long, CargoUpdateMode, bool> RefeshPlayerEvent;
    public event Callback<bool> EscortBattleFinishedEvent;

    public EscortDetailInfo EscortMainDetailInfo
    {
        get { return _detailInfo; }
    }

    public List<EscortPlayer> CargoDetailInfo
    {
        get { return _cargoDetailInfo; }
    }

    public List<int> SoulResonanceIds
    {
        get { return _soulResonanceIds; }
        set { _soulResonanceIds = value; }
    }

    /// <summary>
    /// The escort team, kept by EscortSelectCharacter.
    /// </summary>
    public List<int> Team
    {
        get { return _team; }
    }

    public bool CanFreeRefreshStar
    {
        // While free refreshes remain, a single refresh costs nothing.
        get { return _detailInfo.FreeTimes > 0; }
    }

    public bool IsBattleSuccess
    {
        get { return _isBattleSuccess; }
    }

    public List<RewardItem> RobReward
    {
        get { return _robReward; }
    }

    public static ThroughBoundedSetting GetThroughBoundedSetting()
    {
        // All escort settings come from the single config entry with id 1.
        return Singleton<ConfigManager>.Instance.ThroughBoundedSetting.GetConfigById(1);
    }

    public static int GetRoadLine(int index)
    {
        return index % ROAD_LINE_COUNT;
    }

    public override void Init()
    {
        Protocol protocol = Singleton<UnityNetWork>.Instance.Protocol;
        protocol.OnResEscortInfoMessage += ResEscortInfo;
        protocol.OnResEscortPlayerMessage += ResEscortPlayer;
        protocol.OnResEscortRobMessage += ResEscortRob;
        GameManager gameMgr = GameManager.Instance;
        gameMgr.MainPlayer.OnPlayerAttributeChangedEvent += OnPlayerAttributeChanged;
        gameMgr.Battle.OnBattleFinishedEvent += OnBattleFinished;
        // Cancelled in Destroy; it drives TickEvent.
        _timer = TimerEventMgr.Instance.Add(0, Tick, 0, 1, TimeType.Unscaled);
    }

    public override void Destroy()
    {
        UnityNetWork network = Singleton<UnityNetWork>.Instance;
        if (network != null)
        {
            network.Protocol.OnResEscortInfoMessage -= ResEscortInfo;
            network.Protocol.OnResEscortPlayerMessage -= ResEscortPlayer;
            network.Protocol.OnResEscortRobMessage -= ResEscortRob;
        }
        GameManager gameMgr = GameManager.Instance;
        if (gameMgr != null)
        {
            gameMgr.MainPlayer.OnPlayerAttributeChangedEvent -= OnPlayerAttributeChanged;
            gameMgr.Battle.OnBattleFinishedEvent -= OnBattleFinished;
        }
        // Nulled after cancelling so a second Destroy does nothing.
        if (_timer != null)
        {
            _timer.Cancel();
            _timer = null;
        }
    }

    public override void OnStart(bool isInit)
    {
        UpdateOpenState();
    }

    private void OnPlayerAttributeChanged(PlayerAttributeType type, int value)
    {
        if (type == PlayerAttributeType.Level)
        {
            UpdateOpenState();
        }
    }

    private void UpdateOpenState()
    {
        GameManager gameMgr = GameManager.Instance;
        // Only ever unlocks; a lower level never locks the system again.
        if (gameMgr.MainPlayer.PlayerInfo.PlayerLevel >= GetThroughBoundedSetting().OpenLevel)
        {
            gameMgr.SystemUnLockMgr.UpdateSystemUnlockState(SystemType.Escort, true);
        }
    }

    private void Tick()
    {
        if (TickEvent != null)
        {
            TickEvent();
        }
    }

    /// <summary>
    /// Returns the first base reward whose System matches, or null if none does.
    /// </summary>
    public EscortRewardBase GetBaseReward(int system)
    {
        List<EscortRewardBase> bases = _detailInfo.GetRewardBase();
        for (int i = 0; i < bases.Count; i++)
        {
            if (bases[i].System == system)
            {
                return bases[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Position of the first cart owned by playerId, or -1 if there is none.
    /// </summary>
    public int GetPlayerIndex(long playerId)
    {
        for (int i = 0; i < _cargoDetailInfo.Count; i++)
        {
            if (_cargoDetailInfo[i].Info.PlayerID == playerId)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// The cart's art is its owner's character.
    /// </summary>
    public int GetActorResourceId(EscortPlayerInfo info)
    {
        return info.CharacterId;
    }

    /// <summary>
    /// The share of the trip done, 0 to 1.
    /// </summary>
    public float GetEscortPercent(long playerId)
    {
        int index = GetPlayerIndex(playerId);
        if (index == -1)
        {
            return 0f;
        }
        EscortPlayer player = _cargoDetailInfo[index];
        float gone = TimeManager.Instance.SystemTime - player.StartTime;
        // For example, TotalTime 600 and 150 seconds gone gives 0.25. Clamp01 holds the value at 1
        // once the trip is over.
        return UnityEngine.Mathf.Clamp01(gone / player.Info.TotalTime);
    }

    public LevelUpStarResult ReqRefreshStar(bool upAll)
    {
        if (_detailInfo.StarNum >= GetThroughBoundedSetting().MaxStar)
        {
            return LevelUpStarResult.MaxStar;
        }
        // For example, with FreeTimes 1 a single refresh costs 0; with FreeTimes 0 and OnceCost 20
        // it costs 20. upAll always charges AllStartCost.
        int cost = upAll ? _detailInfo.AllStartCost : (CanFreeRefreshStar ? 0 : _detailInfo.OnceCost);
        if (GameManager.Instance.MainPlayer.PlayerInfo.Soul < cost)
        {
            return LevelUpStarResult.SoulNotEnough;
        }
        ReqEscortRefreshStarMessage msg = new ReqEscortRefreshStarMessage();
        // The server takes the flag as 1 or 0.
        msg.UpAll = upAll ? 1 : 0;
        Singleton<UnityNetWork>.Instance.SendMessage(msg);
        return LevelUpStarResult.Success;
    }

    public EscortGo ReqStartTransport(SystemType system)
    {
        // An empty team is reported first, even when no escort times are left.
        if (_team.Count == 0)
        {
            return EscortGo.NotEnoughChar;
        }
        if (_detailInfo.EscortTimes <= 0)
        {
            return EscortGo.EscoerNotEnough;
        }
        ReqEscortStartMessage msg = new ReqEscortStartMessage();
        msg.System = (int)system;
        // The team and resonance ids are copied, so later edits do not change the request.
        msg.Characters = new List<int>(_team);
        msg.SoulResonanceIds = new List<int>(_soulResonanceIds);
        Singleton<UnityNetWork>.Instance.SendMessage(msg);
        return EscortGo.Success;
    }

    /// <summary>
    /// Robs the cart: the server answers with the cart's team, then the fight starts; its end goes
    /// back to the server.
    /// </summary>
    public RobCargo ReqCragoDetail(long playerId)
    {
        // A rob needs a team of our own to fight with.
        if (_team.Count == 0)
        {
            return RobCargo.NoTeam;
        }
        if (_detailInfo.RobTimes <= 0)
        {
            return RobCargo.VitNotEnough;
        }
        ReqEscortRobMessage msg = new ReqEscortRobMessage();
        msg.PlayerId = playerId;
        // Our team is sent along; ResEscortRob later fights with this same _team.
        msg.Characters = new List<int>(_team);
        Singleton<UnityNetWork>.Instance.SendMessage(msg);
        return RobCargo.Success;
    }

    private void ResEscortInfo(Message message)
    {
        ResEscortInfoMessage rs = message as ResEscortInfoMessage;
        // Compared before _detailInfo is replaced; afterwards the two would always be equal.
        bool starChanged = rs.Detail.StarNum != _detailInfo.StarNum;
        _detailInfo = rs.Detail;
        // Every cart is rebuilt, and each StartTime is recomputed from the server's Elapsed.
        _cargoDetailInfo.Clear();
        for (int i = 0; i < rs.Players.Count; i++)
        {
            _cargoDetailInfo.Add(NewPlayer(rs.Players[i]));
        }
        if (InitEvent != null)
        {
            InitEvent();
        }
        // RefeshStartNumEvent fires only when the star count changed, after InitEvent and before
        // RefeshPlayersEvent.
        if (starChanged && RefeshStartNumEvent != null)
        {
            RefeshStartNumEvent();
        }
        if (RefeshPlayersEvent != null)
        {
            RefeshPlayersEvent();
        }
    }

    private void ResEscortPlayer(Message message)
    {
        ResEscortPlayerMessage rs = message as ResEscortPlayerMessage;
        CargoUpdateMode mode = (CargoUpdateMode)rs.Mode;
        long playerId = rs.Player.PlayerID;
        int index = GetPlayerIndex(playerId);
        // A cart already listed is not added again, but listeners are still told.
        if (mode == CargoUpdateMode.Add && index == -1)
        {
            _cargoDetailInfo.Add(NewPlayer(rs.Player));
        }
        // Raised before a removal, so handlers can still find a leaving cart by id.
        if (RefeshPlayerEvent != null)
        {
            RefeshPlayerEvent(playerId, mode, false);
        }
        if (mode == CargoUpdateMode.Remove && index != -1)
        {
            _cargoDetailInfo.RemoveAt(index);
        }
    }

    private void ResEscortRob(Message message)
    {
        ResEscortRobMessage rs = message as ResEscortRobMessage;
        // A non-zero result shows a tip and starts no battle; the earlier reward and robbed id
        // stay as they were.
        if (rs.Result != 0)
        {
            Singleton<AlertMgr>.Instance.OpenSimpleTips(LanUtil.GetLanStr(101522));
            return;
        }
        _robReward.Clear();
        foreach (ItemInfo item in rs.Reward)
        {
            _robReward.Add(new RewardItem() { itemId = item.ItemId, itemCount = item.ItemCount });
        }
        _robPlayerId = rs.PlayerId;
        GameManager gameMgr = GameManager.Instance;
        FighterGroup enemyGroup = new FighterGroup(FighterGroupType.Enemy);
        foreach (CharacterInfos info in rs.Opponents)
        {
            FighterMin fighter = new FighterMin();
            fighter.Set(info.CharId, info.StageLevel, info.GrowthLevel, 0, 0, 0);
            enemyGroup.FighterList.Add(fighter);
        }
        // The battle is prepared with our team against the server's opponents.
        gameMgr.BattlePrepareMgr.ResetPrepareBattle(BattleSystemType.Escort, _team, enemyGroup);
        BattleMgr battleMgr = gameMgr.Battle;
        // The opponents go into the battle's enemy list; the list is cleared if the battle fails
        // to start.
        battleMgr.EnemyList.AddRange(rs.Opponents);
        // The return value marks whether this battle's end must be reported.
        _isInBattle = battleMgr.StartBattle(BattleSystemType.Escort, rs.LevelId, _team, 0);
        if (!_isInBattle)
        {
            battleMgr.EnemyList.Clear();
        }
    }

    private void OnBattleFinished(bool isSuccess)
    {
        // Battles not started by a rob are ignored.
        if (!_isInBattle)
        {
            return;
        }
        // Cleared first, so the next battle from another system is not reported.
        _isInBattle = false;
        _isBattleSuccess = isSuccess;
        ReqEscortRobResultMessage msg = new ReqEscortRobResultMessage();
        msg.PlayerId = _robPlayerId;
        msg.IsWin = isSuccess;
        Singleton<UnityNetWork>.Instance.SendMessage(msg);
        if (EscortBattleFinishedEvent != null)
        {
            EscortBattleFinishedEvent(isSuccess);
        }
    }

    private static EscortPlayer NewPlayer(EscortPlayerInfo info)
    {
        EscortPlayer player = new EscortPlayer();
        player.Info = info;
        // For example, SystemTime 1000 and Elapsed 120 give a StartTime of 880.
        player.StartTime = TimeManager.Instance.SystemTime - info.Elapsed;
        return player;
    }
}
