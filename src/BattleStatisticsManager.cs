/*
 * Keeps battle-wide figures for one level plus an ActorStatistics record per player and boss.
 * LevelManager events drive the lifecycle: pre-start resets counters and the countdown and turns
 * counting on, finishing turns it off, and loading the next level also returns the records to the
 * pool. Player hits feed total damage and a combo counter. A timer-driven Tick decays the combo,
 * recomputes the countdown from FixedTime, and in Explore battles sends each side's remaining
 * health over the network. Health values reach the sync lists through callbacks set on each
 * ActorStatistics.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class BattleStatisticsManager : Singleton<BattleStatisticsManager>
{
    /// <summary>
    /// Shared by players and bosses; records are released here after their Actor is set to null.
    /// </summary>
    private ObjectPool<ActorStatistics> _playerStatisticsPool = new ObjectPool<ActorStatistics>();
    /// <summary>
    /// SkillStatistics.Clear is handed to this pool as its reset action for the skill entries lent
    /// to ActorStatistics.
    /// </summary>
    private ObjectPool<SkillStatistics> _skillStatisticsPool = new ObjectPool<SkillStatistics>(null, l => l.Clear());
    private List<ActorStatistics> _playerList = new List<ActorStatistics>();
    private List<ActorStatistics> _bossList = new List<ActorStatistics>();
    /// <summary>
    /// Remaining health per character, one entry per spawned player or appeared boss, updated by
    /// OnCharHPChanged and sent in the Explore sync.
    /// </summary>
    private List<SyncHp> _playerLeftHpList = new List<SyncHp>();
    private List<SyncHp> _bossLeftHpList = new List<SyncHp>();

    /// <summary>
    /// Seconds allowed between counted hits before the combo restarts, compared against FixedTime.
    /// </summary>
    public float maxComboHitInterval = 3;

    /// <summary>
    /// FixedTime of the last Explore health sync; level start does not reset it.
    /// </summary>
    private float _lastReqSyncExploreHpTime;
    private float _timeLimit;
    private float _battleStartTime;
    private float _countDownTime;
    private int _comboHitCount;
    private int _maxComboHitCount;
    private float _lastHitTime;
    private float _totalDamage;
    private int _killCount;
    private int _killBossCount;
    private int _totalBossCount;
    private int _totalEnermyCount;
    /// <summary>
    /// True from level pre-start until the level finishes or unloads; hits, kills and Tick do
    /// nothing while it is false.
    /// </summary>
    private bool _isCounting;
    /// <summary>
    /// Holds the pause start time while paused, then the length of the last pause after resuming.
    /// </summary>
    private float _pausedTime;
    private float _battlePausedTime;
    private int _brokeDefenceCount;

    /// <summary>
    /// One message object is reused for every sync.
    /// </summary>
    private ReqSyncExploreHpMessage reqSyncExploreHpMessage = new ReqSyncExploreHpMessage();

    public event Callback<float> CountDownEvent;

    public event Callback TimeOutEvent;

    public event Callback<int> ComboHitChangedEvent;

    public event Callback<int> KillCountChangedEvent;

    public event Callback<int> KillBossCountChangedEvent;

    public ObjectPool<SkillStatistics> SkillStatisticsPool
    {
        get { return _skillStatisticsPool; }
    }

    public float TimeLimit
    {
        get
        {
            return _timeLimit;
        }
        private set
        {
            // Negative limits are clamped to 0.
            float timeLimit = Mathf.Max(0, value);
            if (_timeLimit == timeLimit)
            {
                return;
            }
            _timeLimit = timeLimit;
        }
    }

    public bool IsEnableOffsetTime()
    {
        BattleSystemType battleType = Singleton<GameManager>.Instance.Battle.CurBattleSystemType;
        // Extra time is only allowed in IchigoTrial and Explore battles.
        bool isEnableOffsetTime = battleType == BattleSystemType.IchigoTrial || battleType  == BattleSystemType.Explore;
        return isEnableOffsetTime;
    }

    public void AddTimeLimit(float offset)
    {
        if (!IsEnableOffsetTime())
        {
            return;
        }
        // No extension once the countdown has reached 0.
        if (CountDownTime <= 0)
        {
            return;
        }
        // Only the limit changes; the next Tick recomputes the countdown from it, e.g. a limit of
        // 60 with 50 s elapsed shows 10, and adding 15 makes it 25.
        TimeLimit += offset;
    }

    public float CountDownTime
    {
        get
        {
            return _countDownTime;
        }
        // A value at or below 0 is stored as 0 and raises TimeOutEvent before CountDownEvent
        // reports 0; an unchanged value raises nothing.
        private set
        {
            if (_countDownTime == value)
            {
                return;
            }
            _countDownTime = value;
            if (_countDownTime <= 0)
            {
                _countDownTime = 0;
                if (TimeOutEvent != null)
                {
                    TimeOutEvent();
                }
            }
            if (CountDownEvent != null)
            {
                CountDownEvent(_countDownTime);
            }
        }
    }

    public float ElaspedTime
    {
        get
        {
            // Paused time is kept apart in BattlePausedTime and is not subtracted here.
            return Singleton<TimeManager>.Instance.FixedTime - _battleStartTime;
        }
    }

    public int MaxComboHitCount
    {
        get { return _maxComboHitCount; }
    }

    private int ComboHitCount
    {
        get
        {
            return _comboHitCount;
        }
        // A new high also raises the maximum; listeners hear every change, including resets to 0.
        set
        {
            if (_comboHitCount == value)
            {
                return;
            }
            _comboHitCount = value;
            if (_comboHitCount > _maxComboHitCount)
            {
                _maxComboHitCount = _comboHitCount;
            }
            if (ComboHitChangedEvent != null)
            {
                ComboHitChangedEvent(_comboHitCount);
            }
        }
    }

    public float BattlePausedTime
    {
        get { return _battlePausedTime; }
    }

    public float TotalDamage
    {
        get { return _totalDamage; }
    }

    public int KillCount
    {
        get { return _killCount; }
    }

    public int KillBossCount
    {
        get { return _killBossCount; }
    }

    public int TotalBossCount
    {
        get { return _totalBossCount; }
    }

    public int TotalEnermyCount
    {
        get { return _totalEnermyCount; }
    }

    public int BrokeDefenceCount
    {
        get { return _brokeDefenceCount; }
    }


    #region MonoCallBack
    protected override void Awake()
    {
        base.Awake();
        LevelManager levelMgr = Singleton<LevelManager>.Instance;
        levelMgr.LevelPreStartEvent += OnLevelPreStart;
        levelMgr.LevelStartLoadingEvent += OnLevelUnload;
        levelMgr.LevelFinishingEvent += OnLevelFinishing;
        levelMgr.PlayerSpawnEvent += OnPlayerSpawn;
        levelMgr.PlayerDyingEvent += OnPlayerDying;
        levelMgr.EnemyDyingEvent += OnEnemyDying;
        levelMgr.BossAppearEvent += OnBossAppear;
        levelMgr.BossDyingEvent += OnBossDying;
        Singleton<TimeManager>.Instance.OnPauseEvent += OnPause;
        // Tick is registered on unscaled time, while its own calculations read FixedTime and it
        // skips while the game is paused.
        Singleton<TimerEventMgr>.Instance.Add(0.0f, Tick, 0, 0.2f, TimeType.Unscaled);
    }

    protected override void OnDestroy()
    {

        LevelManager levelMgr = Singleton<LevelManager>.Instance;
        if (levelMgr != null)
        {
            levelMgr.LevelPreStartEvent -= OnLevelPreStart;
            levelMgr.LevelFinishingEvent -= OnLevelFinishing;
            levelMgr.LevelStartLoadingEvent -= OnLevelUnload;
            levelMgr.PlayerSpawnEvent -= OnPlayerSpawn;
            levelMgr.PlayerDyingEvent -= OnPlayerDying;
            levelMgr.EnemyDyingEvent -= OnEnemyDying;
            levelMgr.BossAppearEvent -= OnBossAppear;
            levelMgr.BossDyingEvent -= OnBossDying;
        }
        TimeManager timeManager = Singleton<TimeManager>.Instance;
        if (timeManager != null)
        {
            timeManager.OnPauseEvent -= OnPause;
        }
        // Player records are unhooked and returned to the pool before the singleton goes away.
        ClearPlayerList();

        base.OnDestroy();
    }
    #endregion

    #region Event

    private void OnLevelPreStart()
    {
        // Start time, last hit time and countdown all begin from the same FixedTime, so the combo
        // window and countdown are measured from level start.
        float timeScale = Singleton<TimeManager>.Instance.FixedTime;
        _battleStartTime = timeScale;
        // The field is written directly, skipping the clamp in TimeLimit, and the countdown
        // property is then set so listeners get the starting value.
        _timeLimit = Singleton<GameManager>.Instance.Battle.TimeLimit;
        CountDownTime = _timeLimit;
        _lastHitTime = timeScale;
        SpawnManager spawnMgr = Singleton<SpawnManager>.Instance;
        _totalBossCount = spawnMgr.TotalBossCount;
        _totalEnermyCount = spawnMgr.TotalEnermyCount;
        _comboHitCount = 0;
        _maxComboHitCount = 0;
        _totalDamage = 0;
        _killCount = 0;
        _killBossCount = 0;
        _battlePausedTime = 0;
        _pausedTime = 0;
        _brokeDefenceCount = 0;
        _isCounting = true;
    }

    private void OnLevelFinishing(bool isWin)
    {
        _isCounting = false;
    }

    private void OnLevelUnload(string newLevel)
    {
        // Loading a new level stops counting and returns every player and boss record to the pool.
        _isCounting = false;
        ClearPlayerList();
        ClearBossList();
    }

    private void ClearBossList()
    {
        for (int i = 0; i < _bossList.Count; ++i)
        {
            ActorStatistics bossStatistics = _bossList[i];
            // Setting Actor to null makes the record reset and unsubscribe before it goes back to
            // the pool; bosses need no manager unhooking because only player attacks were hooked.
            bossStatistics.Actor = null;
            _playerStatisticsPool.Release(bossStatistics);
        }
        _bossList.Clear();
        _bossLeftHpList.Clear();
    }

    private void ClearPlayerList()
    {
        for (int i = 0; i < _playerList.Count; ++i)
        {
            ActorStatistics playerStatistics = _playerList[i];
            ActorBasicState actor = playerStatistics.Actor;
            if (actor != null)
            {
                // The manager's own handlers are removed while Actor still points at the player,
                // since the reference is gone once Actor is set to null.
                actor.OnDefenceBrokenEvent -= OnDefenceBroken;
                ActorAttackState playerAttack = actor.Attack;
                if (playerAttack != null)
                {
                    playerAttack.OnHitEvent -= OnHit;
                }
            }
            playerStatistics.Actor = null;
            _playerStatisticsPool.Release(playerStatistics);
        }
        _playerList.Clear();
        _playerLeftHpList.Clear();
    }

    private void OnCharHPChanged(int charId, float hp, Camp camp)
    {
        // Any camp other than Player updates the boss list. Health is truncated, e.g. 120.7
        // becomes 120, and an unknown id changes nothing.
        List<SyncHp> hpList = camp == Camp.Player ? _playerLeftHpList : _bossLeftHpList;
        for (int i = 0; i < hpList.Count; i++)
        {
            SyncHp syncHp = hpList[i];
            if (syncHp.CharId == charId)
            {
                syncHp.LeftHp = (int)hp;
                break;
            }
        }
    }

    private void OnPlayerSpawn(ActorBasicState player)
    {
        ActorAttackState attack = player.Attack;
        attack.OnHitEvent += OnHit;
        player.OnDefenceBrokenEvent += OnDefenceBroken;
        // Record, callback and SyncHp are added together, so _playerList and _playerLeftHpList
        // grow in the same order.
        ActorStatistics playerStatistics = _playerStatisticsPool.Get();
        playerStatistics.Actor = player;
        playerStatistics.SetHpChangedCallBack(OnCharHPChanged);
        SyncHp syncHp = new SyncHp();
        syncHp.CharId = player.Id;
        syncHp.LeftHp = (int)player.Health;
        _playerList.Add(playerStatistics);
        _playerLeftHpList.Add(syncHp);
    }

    private void OnPlayerDying(ActorBasicState player)
    {
        // Only the manager's handlers are removed; the player's record stays in the list until the
        // level unloads.
        player.OnDefenceBrokenEvent -= OnDefenceBroken;
        ActorAttackState attack = player.Attack;
        attack.OnHitEvent -= OnHit;
    }

    private void OnDefenceBroken(bool isBroken)
    {
        if (isBroken)
        {
            _brokeDefenceCount += 1;
        }
    }

    private void OnHit(BaseAttackState attack, HitType type)
    {
        if (!_isCounting)
        {
            return;
        }

        if (type == HitType.Trigger)
        {
            return;
        }

        ActorAttackState target = attack.Sufferer as ActorAttackState;
        if (target == null)
        {
            return;
        }

        ActorBasicState actor = target.Actor;
        float lastInjury = actor.LastInjury;
        // Damage is added before the defence check, so defended hits still count toward total
        // damage but not toward the combo.
        _totalDamage += lastInjury;

        // Only Normal hits build the combo.
        if (type == HitType.Normal)
        {
            bool isDefend = !actor.IsDefenceBroken && actor.IsDefending;
            if (isDefend)
            {
                return;
            }
            float time = Singleton<TimeManager>.Instance.FixedTime;
            int hitCount = ComboHitCount;
            // E.g. with the interval at 3, hits at 10.0 and 12.5 make a combo of 2, while a hit at
            // 16.0 comes 3.5 s later, so the count restarts from 0 and becomes 1.
            bool isHitTimeout = time - _lastHitTime > maxComboHitInterval;
            if (isHitTimeout)
            {     
                hitCount = 0;
            }
            _lastHitTime = time;
            ComboHitCount = hitCount + 1;
        }
    }

    private void OnPause(bool isPaused)
    {
        if (isPaused)
        {
            _pausedTime = Time.unscaledTime;
        }
        else
        {
            // E.g. paused at 100 and resumed at 107 adds 7 to _battlePausedTime.
            _pausedTime = Time.unscaledTime - _pausedTime;
            _battlePausedTime += _pausedTime;
        }
    }

    private void OnEnemyDying()
    {
        if (!_isCounting)
        {
            return;
        }
        _killCount++;
        if (KillCountChangedEvent != null)
        {
            KillCountChangedEvent(_killCount);
        }
    }

    private void OnBossAppear(ActorBasicState actor, bool isAppear)
    {
        // Only appearances are recorded; a disappear event leaves the existing record in place.
        if (!isAppear)
        {
            return;
        }
        ActorStatistics bossStatistics = _playerStatisticsPool.Get();
        bossStatistics.Actor = actor;
        bossStatistics.SetHpChangedCallBack(OnCharHPChanged);
        SyncHp syncHp = new SyncHp();
        syncHp.CharId = actor.Id;
        syncHp.LeftHp = (int)actor.Health;
        _bossList.Add(bossStatistics);
        _bossLeftHpList.Add(syncHp);
    }

    private void OnBossDying(ActorBasicState actor)
    {
        if (!_isCounting)
        {
            return;
        }
        _killBossCount++;
        if (KillBossCountChangedEvent != null)
        {
            KillBossCountChangedEvent(_killBossCount);
        }
    }

    private void Tick()
    {
        TimeManager time = Singleton<TimeManager>.Instance;
        if (!_isCounting || time.IsPaused)
        {
            return;
        }

        float timeScale = time.FixedTime;
        // Combos also expire without a new hit, so listeners see 0 once the interval passes.
        if (ComboHitCount != 0 && timeScale - _lastHitTime > maxComboHitInterval)
        {
            ComboHitCount = 0;
        }

        // Recalculated only while above 0, so once it reaches 0 it stays there and TimeOutEvent is
        // not raised again by Tick.
        if (CountDownTime > 0)
        {
            CountDownTime = _timeLimit - (timeScale - _battleStartTime);
        }

        BattleMgr battleMgr = Singleton<GameManager>.Instance.Battle;
        // The Explore sync runs at most once per second of FixedTime, and only while the battle is
        // running.
        if (battleMgr.CurBattleSystemType == BattleSystemType.Explore &&
            battleMgr.IsBattleRunning &&
            timeScale - _lastReqSyncExploreHpTime > 1)
        {
            // Sent only with exactly three players and three bosses recorded; otherwise the sync
            // time is not updated and the next tick tries again.
            if (_playerLeftHpList.Count != 3 || _bossLeftHpList.Count != 3)
            {
                return;
            }
            reqSyncExploreHpMessage.SetPlayerList(_playerLeftHpList);
            reqSyncExploreHpMessage.SetBossList(_bossLeftHpList);
            Singleton<UnityNetWork>.Instance.SendMessage(reqSyncExploreHpMessage, false);
            _lastReqSyncExploreHpTime = timeScale;
            if (Global.DEBUG)
            {
                Debug.Log(string.Format("reqSyncExploreHpMessage _playerLeftHpList:{0} _bossLeftHpList:{1}", GetSyncInfo(_playerLeftHpList), GetSyncInfo(_bossLeftHpList)));
            }
        }
    }

    private string GetSyncInfo(List<SyncHp> list)
    {
        // Reuses the shared builder and yields text such as "charID:5 hp:120;charID:7 hp:80;".
        StringBuilder sb = Global.defaultStringBuilder;
        sb.Clear();
        for (int i = 0; i < list.Count; ++i)
        {
            SyncHp syncHp = list[i];
            sb.AppendFormat("charID:{0} hp:{1}", syncHp.CharId, syncHp.LeftHp);
            sb.Append(";");
        }
        return sb.ToString();
    }
    #endregion

    #region Query
    public ActorStatistics GetPlayerStatistics(int id)
    {
        int count = _playerList.Count;
        for (int i = 0; i < count; ++i)
        {
            ActorStatistics playerStat = _playerList[i];
            // Linear search by actor id; records in the list always have a bound actor. Returns
            // null when there is no match, with a warning in debug builds only.
            if (playerStat.Actor.Id == id)
            {
                return playerStat;
            }
        }

        if (Global.DEBUG)
        {
            Debug.LogWarning(string.Format("Failed to get player {0} state!", id));
        }
        return null;
    }

    public ActorStatistics GetBossStatistics(int id)
    {
        int count = _bossList.Count;
        for (int i = 0; i < count; ++i)
        {
            ActorStatistics bossStat = _bossList[i];
            // Same search over the boss records.
            if (bossStat.Actor.Id == id)
            {
                return bossStat;
            }
        }

        if (Global.DEBUG)
        {
            Debug.LogWarning(string.Format("Failed to get boss {0} state!", id));
        }
        return null;
    }
    #endregion
}
