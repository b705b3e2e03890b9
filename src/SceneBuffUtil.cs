/*
 * Keeps the list of active scene buffs for the running level and drives them. A repeating unscaled
 * timer, started when the level is initialized, calls Tick every 0.1 seconds. Tick gives each buff
 * the time that has passed on TimeManager's BuffFixedTime clock. Buffs are added and removed by id
 * and owner camp, and removed instances are disabled and returned to SceneBuffManager's pool.
 * Adds, resets and removals through AddBuff, RemoveBuff and ClearAll are announced on
 * OnBuffChangedEvent. When the level finishes, the timer is cancelled and the buffs are cleared.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 通过SceneBuffManager根据buffId创建一个实例或者从消失中的buff来获取实例
/// </summary>
public class SceneBuffUtil : Singleton<SceneBuffUtil>
{
    const float TICK_INTERVAL = 0.1f;
    /// <summary>
    /// Active buffs. AddBuff resets an existing match instead of adding a second entry, so it never
    /// creates two entries with the same id and camp.
    /// </summary>
    public List<SceneBuff> _buffList = new List<SceneBuff>();

    private float _lastTickTime;
    private TimerEvent _tickEvent;

    public event Callback<SceneBuff, ActorBasicState> OnBuffTakeEffectEvent;
    // add/remove/reset
    public event Callback<SceneBuff, BuffUpdateType> OnBuffChangedEvent;

    protected override void Awake()
    {
        base.Awake();

        LevelManager levelMgr = Singleton<LevelManager>.Instance;
        levelMgr.LevelSceneEvent += OnLevelStart;
        levelMgr.LevelFinishedEvent += OnLevelFinished;
    }

    protected override void OnDestroy()
    {
        LevelManager levelMgr = Singleton<LevelManager>.Instance;
        if (levelMgr != null)
        {
            levelMgr.LevelSceneEvent -= OnLevelStart;
            levelMgr.LevelFinishedEvent -= OnLevelFinished;
        }

        base.OnDestroy();
    }

    private void OnLevelFinished()
    {
        UnInit();
    }

    private void OnLevelStart(LevelSceneEventType type)
    {
        if (type != LevelSceneEventType.LevelInitialized)
            return;

        Init();
    }

    #region Public Functions
    public void Init()
    {
        // Starting from the current clock value keeps the first delta from covering time before
        // the level began.
        _lastTickTime = Singleton<TimeManager>.Instance.BuffFixedTime;

        // The timer only sets how often Tick runs. Tick measures its own delta from BuffFixedTime,
        // so buff timing follows that clock.
        _tickEvent = Singleton<TimerEventMgr>.Instance.Add(0, Tick, 0, TICK_INTERVAL, TimeType.Unscaled);
    }

    public void UnInit()
    {
        if (_tickEvent != null)
        {
            _tickEvent.Cancel();
            _tickEvent = null;
        }

        ClearAll();
    }

    private void Tick()
    {
        float curTime = Singleton<TimeManager>.Instance.BuffFixedTime;
        // Example: ticks at BuffFixedTime 3.0 and then 3.1 give each buff a delta of 0.1.
        float delta = curTime - _lastTickTime;

        for (int i = 0; i < _buffList.Count; ++i)
        {
            _buffList[i].Tick(curTime, delta);
        }

        _lastTickTime = curTime;
    }

    public void AddBuff(int id, int playerLevel, Camp camp, SceneAffectTarget target)
    {
        // find cached buff
        SceneBuff buff = FindBuff(id, camp);
        // An active buff with the same id and camp is restarted with the new level and target
        // rather than stacked.
        if (buff != null)
        {
            buff.Reset(playerLevel, camp, target);
            OnBuffChanged(buff, BuffUpdateType.Reset);
        }
        else
        {
            SceneBuffManager creator = Singleton<SceneBuffManager>.Instance;
            // Returns null for an unknown id; in that case nothing is added and no event fires.
            buff = creator.CreateInstance(id);
            if (buff != null)
            {
                // Enable runs before the buff joins the list, so Tick never reaches a buff whose
                // timers are not set.
                buff.Enable(playerLevel, camp, target);
                _buffList.Add(buff);
                OnBuffChanged(buff, BuffUpdateType.Add);
            }
        }
    }

    /// <summary>
    /// Matches both id and owner camp, so the same id can be active once for each camp.
    /// </summary>
    public SceneBuff FindBuff(int id, Camp camp)
    {
        for (int i = 0; i < _buffList.Count; ++i)
        {
            SceneBuff buff = _buffList[i];
            if (buff.Id == id && camp == buff.OwnerCamp)
            {
                return buff;
            }
        }
        return null;
    }

    /// <summary>
    /// Matches the id only and returns the first hit in list order, whatever its camp. Logs a
    /// warning in debug builds when nothing matches.
    /// </summary>
    public SceneBuff GetBuff(int id)
    {
        for (int i = 0; i < _buffList.Count; ++i)
        {
            SceneBuff buff = _buffList[i];
            if (buff.Id == id)
            {
                return buff;
            }
        }
        if (Global.DEBUG)
        {
            Debug.LogWarning(string.Format("Can't find buff:{0}", id));
        }
        return null;
    }

    /// <summary>
    /// Removes only the first buff that matches both id and camp. SceneBuff.Tick also calls this
    /// when a buff's time runs out.
    /// </summary>
    public void RemoveBuff(int id, Camp camp)
    {
        SceneBuffManager creator = Singleton<SceneBuffManager>.Instance;

        for (int i = 0; i < _buffList.Count; ++i)
        {
            SceneBuff buff = _buffList[i];
            if (buff.Id == id && camp == buff.OwnerCamp)
            {
                buff.Disable();
                creator.ReleaseInstance(buff);
                _buffList.RemoveAt(i);
                // The event fires after the buff has been disabled and pooled, so listeners see it
                // with IsEnabled false.
                OnBuffChanged(buff, BuffUpdateType.Remove);
                if(Global.LOG)
                {
                    Debug.Log(string.Format("remove buff:{0} flag:{1}", buff.Id, buff.Flag));
                }
                break;
            }
        }
    }

    /// <summary>
    /// Removes every buff whose Flag shares at least one bit with flag and whose CanBeImmune is
    /// true. No change event is raised here.
    /// </summary>
    public void ClearBuff(BuffFlag flag)
    {
        SceneBuffManager creator = Singleton<SceneBuffManager>.Instance;

        int i = 0;
        while (i < _buffList.Count)
        {
            SceneBuff buff = _buffList[i];
            if ((buff.Flag & (int)flag) !=0 && buff.CanBeImmune)
            {
                buff.Disable();
                creator.ReleaseInstance(buff);
                _buffList.RemoveAt(i);
                if(Global.DEBUG)
                {
                Debug.Log(string.Format("remove buff:{0} flag:{1}", buff.Id, buff.Flag));
                }
                // The index stays the same after RemoveAt, because the next buff has moved into
                // slot i.
                continue;
            }
            ++i;
        }
    }

    /// <summary>
    /// Each buff is disabled, pooled and announced, and the list is emptied in one step at the end.
    /// </summary>
    public void ClearAll()
    {
        SceneBuffManager creator = Singleton<SceneBuffManager>.Instance;

        for (int i = 0; i < _buffList.Count; ++i)
        {
            SceneBuff buff = _buffList[i];
            buff.Disable();
            creator.ReleaseInstance(buff);
            OnBuffChanged(buff, BuffUpdateType.Remove);
        }

        _buffList.Clear();
    }

    private void OnBuffChanged(SceneBuff buff, BuffUpdateType type)
    {
        if(OnBuffChangedEvent != null)
        {
            OnBuffChangedEvent(buff, type);
        }
    }

    // buff 生效
    public void BuffTakeEffect(SceneBuff buff, ActorBasicState actor = null)
    {
        // actor is null when the effect has no single target, as in SceneHpBuff.
        if (OnBuffTakeEffectEvent != null)
        {
            OnBuffTakeEffectEvent(buff, actor);
        }
    }

    #endregion
}
