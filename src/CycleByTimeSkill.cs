/*
 * Passive skill that applies its level's buffs on a timer while enabled: a fixed period when the
 * minimum and maximum interval are equal, otherwise a new random delay between them after each
 * firing. Each firing gathers targets into _targets according to TargetType, then adds each
 * configured buff at once or after its own delay through TimerEventMgr. Intervals that are zero on
 * enable are filled from the skill's template. The timer is cancelled on disable or once the owner
 * is gone or dead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// <see cref="PassiveSkill"/>
/// 循环触发，固定的周期性的触发事件
/// 一般用来作用在任何 周期的buff上面
/// </summary>
public class CycleByTimeSkill : PassiveSkill
{
    private float _minInterval;
    private float _maxInterval;
    /// <summary>
    /// True when the two intervals differ; it selects a one-shot random timer that is re-added each
    /// firing over a single repeating registration.
    /// </summary>
    private bool _needRandom;
    private int _fxId;

    /// <summary>
    /// Handle of the current timer, or null when none is running.
    /// </summary>
    private TimerEvent _timer;
    /// <summary>
    /// Rebuilt on each firing; delayed buff adds read this list when they run, not when they are
    /// scheduled.
    /// </summary>
    private List<ActorAttackState> _targets = new List<ActorAttackState>();

    // 构造函数

    public CycleByTimeSkill(int id, bool isAwaysAdd, AffectTarget targetType, int descId, int nameId, BuffConfig[][] buffList, float delay, ActiveType enableType, int fxId, float mininterval, float maxinterval)
        : base(id, isAwaysAdd, targetType, descId, nameId, buffList, delay, enableType)
    {
        _fxId = fxId;
        _minInterval = mininterval;
        _maxInterval = maxinterval;
        _targets.Clear();
    }

    /// <summary>
    /// Copies the intervals and the effect id; the timer and _needRandom are set up again on
    /// enable.
    /// </summary>
    protected CycleByTimeSkill(CycleByTimeSkill source) : base(source.Id, source.IsAwaysAdd, source.TargetType, source.DescId, source.NameId, source.BuffList, source.Delay, source.EnableType)
    {
        _fxId = source.FxId;
        _minInterval = source.MinInterval;
        _maxInterval = source.MaxInterval;
        _targets.Clear();
    }

    // 成员属性
    public float MinInterval
    {
        get { return _minInterval; }
        set { _minInterval = value; }
    }

    public float MaxInterval
    {
        get { return _maxInterval; }
        set { _maxInterval = value; }
    }

    public int FxId
    {
        get { return _fxId; }
        set { _fxId = value; }
    }

    public override PassiveSkill DeepClone()
    {
        return new CycleByTimeSkill(this);
    }

    // 事件
    protected override void OnEnable()
    {
        // Zero for both means the intervals are unset, as after OnDisable, so they come from the
        // template unless this object is the template itself.
        if (_minInterval == 0 && _maxInterval == 0)
        {
            CycleByTimeSkill template = PassiveSkillManager.Instance.GetTemplate(Id) as CycleByTimeSkill;
            if (template != null && template != this)
            {
                _fxId = template.FxId;
                _minInterval = template.MinInterval;
                _maxInterval = template.MaxInterval;
            }
        }

        // The default of 15 is applied only in debug builds; in other builds both intervals can
        // stay zero and reach AddTick as a zero period.
        if(_minInterval==0 && _maxInterval==0 && Global.DEBUG)
        {
            Debug.LogWarning($"CycleByTimeSkill interval can not zero! set defaultvalue 15");
            _minInterval = 15;
            _maxInterval = 15;
        }

        _targets.Clear();
        // For example 10 and 20 give random delays, while 15 and 15 give a fixed period.
        _needRandom = !(_minInterval == _maxInterval);

        // Any earlier timer is cancelled first, so enabling twice does not leave two timers
        // running.
        ClearTimer();
        AddTick();
    }

    protected override void OnDisable()
    {
        // Intervals are cleared here; re-enabling after a disable takes them from the template again.
        _fxId = 0;
        _minInterval = 0;
        _maxInterval = 0;

        _targets.Clear();

        ClearTimer();
    }

    private void ClearTimer()
    {
        if (_timer != null)
        {
            _timer.Cancel();
            _timer = null;
        }
    }

    private void AddTick()
    {
        if (_needRandom)
        {
            ClearTimer();
            // The float overload of UnityEngine.Random.Range includes both ends, so with 10 and 20
            // the first firing lands between 10 s and 20 s.
            _timer = TimerEventMgr.Instance.Add(UnityEngine.Random.Range(_minInterval, _maxInterval), OnTick);
        }
        else
        {
            // OnTick never adds this timer again, so the fixed period relies on this single
            // registration, with a zero first delay and _minInterval as the last argument.
            _timer = TimerEventMgr.Instance.Add(0.0f, OnTick, 0, _minInterval);
        }
    }

    private void OnTick()
    {
        _targets.Clear();

        // A missing or dead owner stops the cycle for good; nothing re-registers the timer until
        // the skill is enabled again.
        if (_attack == null || !_attack.Actor.IsAlive)
        {
            ClearTimer();
            return;
        }

        FindTargets();
        SetBuffToTarget();

        // In random mode every firing cancels the used timer and schedules the next one with a new
        // delay.
        if (_needRandom)
        {
            ClearTimer();
            _timer = TimerEventMgr.Instance.Add(UnityEngine.Random.Range(_minInterval, _maxInterval), OnTick);
        }

        return;
    }


    private void SetBuffToTarget()
    {
        // Levels above BuffList only log a warning and add nothing.
        if (Level > BuffList.Length)
        {
            if (Global.DEBUG) Debug.LogWarning(string.Format("Passive skill {0}, No buff for level {1}", Id, Level));
            return;
        }

        foreach (var buffInfo in BuffList[Level - 1])
        {
            int id = buffInfo.id;
            if (buffInfo.delay > 0.0f)
            {
                // Only the id is passed to the timer; AddBuffById looks up the level again when it
                // fires, using the skill's Level at that moment.
                TimerEventMgr.Instance.Add(buffInfo.delay, AddBuffById, id, TimeType.Fixed);
            }
            else
            {
                AddBuff(id, buffInfo.level);
            }
        }
    }

    private void AddBuffById(object obj)
    {
        int buffid = (int)obj;
        BuffConfig[] buffConfigs = BuffList[Level - 1];
        // Every entry with a matching id is added. If the list holds the same id twice, once with
        // a delay and once without, the immediate pass adds one and the delayed pass adds both.
        for (int i = 0; i < buffConfigs.Length; i++)
        {
            if (buffConfigs[i].id == buffid)
            {
                AddBuff(buffid, buffConfigs[i].level);
            }
        }
    }

    private void AddBuff(int id, int level)
    {
        for (int i = 0; i < _targets.Count; i++)
        {
            ActorAttackState target = _targets[i];
            // Null entries, such as a sufferer that failed the cast, and dead actors are skipped.
            if (target == null || !target.Actor.IsAlive) continue;

            Buff targetBuff = target.FindBuff(id);
            // A target that already has this buff is skipped unless IsAwaysAdd is set.
            if (targetBuff != null && !IsAwaysAdd)
            {
                continue;
            }

            target.AddBuff(id, level, _attack);
        }
    }

    private void FindTargets()
    {
        // A debarred owner gathers no targets, so the firing adds nothing while the timer keeps
        // running.
        if (_attack.Actor.SpecialState.IsDebar)
        {
            if (Global.DEBUG)
            {
                PassiveSkill skill = PassiveSkillManager.Instance.GetTemplate(Id);
                string skillname = skill.NameId == 0 ? Id.ToString() : LanUtil.GetLanStr(skill.NameId);
                Debug.Log($"{ActorName}被禁锢，无法触发:{skillname} time:{TimeManager.Instance.SystemTime}");
            }
            return;
        }

        switch (TargetType)
        {
            case AffectTarget.Self:
                _targets.Add(_attack);
                break;

            case AffectTarget.Sufferer:
                _targets.Add(_attack.Sufferer as ActorAttackState);
                break;

            case AffectTarget.Attacker:                
                BaseAttackState baseAttack = _attack.Attacker;
                // Only one Parent step is taken, so an attacker owned by another attack state is
                // credited to that parent.
                if (baseAttack.Parent != null)
                {
                    baseAttack = baseAttack.Parent;
                }

                _targets.Add(baseAttack as ActorAttackState);
                break;


            case AffectTarget.SelfSkeleton:
                ActorBasicState selfSkeleton = LevelManager.Instance.FindSkeleton(_attack.Camp);
                if (selfSkeleton != null)
                {
                    _targets.Add(selfSkeleton.Attack);
                }
                break;


            case AffectTarget.EnemySkeleton:
                // The opposite camp is Enemy for Ally and Ally for any other camp.
                ActorBasicState enemy = LevelManager.Instance.FindSkeleton(_attack.Camp== Camp.Ally ? Camp.Enemy:Camp.Ally);
                if (enemy != null)
                {
                    _targets.Add(enemy.Attack);
                }
                break;

            case AffectTarget.Weakness:
                ActorBasicState weakness = LevelManager.Instance.FindFrailestActor(_attack.Camp);
                if (weakness != null)
                {
                    _targets.Add(weakness.Attack);
                }
                break;

            // Only Teammates and AllEnemies assign actorList here; the loop then adds the Attack
            // of every actor in that camp.
            default:
                LevelManager levelMgr = LevelManager.Instance;
                List<ActorBasicState> actorList = null;
                Camp selfCamp = _attack.Camp;
                if (TargetType == AffectTarget.Teammates)
                {
                    actorList = levelMgr.GetActorList(selfCamp);
                }
                else if(TargetType == AffectTarget.AllEnemies)
                {
                    actorList = levelMgr.GetActorList(selfCamp == Camp.Ally ? Camp.Enemy : Camp.Ally);
                }

                for (int i = 0; i < actorList.Count; i++)
                {
                    _targets.Add(actorList[i].Attack);
                }

                break;
        }
    }

}
