/*
 * Collects battle figures for one bound actor: damage taken and healed, mana spent and regained,
 * damage dealt, soul press damage split by camp, the biggest skill-less hit with both sides' buff
 * ids, and survival time. Assigning the Actor property subscribes handlers to the actor's health,
 * mana, dying, hit and cast events, and draws one SkillStatistics per skill from the manager's
 * shared pool. Assigning null resets every total, returns those entries and unsubscribes. Hits
 * made with a skill go to the matching SkillStatistics, while hits without a skill id feed the
 * actor-wide maximum. A registered callback reports health after every change.
 */
using System.Collections.Generic;

public class ActorStatistics
{
    /// <summary>
    /// The bound actor, null while the instance sits in the pool; change it only through Actor so
    /// subscriptions stay in step with it.
    /// </summary>
    private ActorBasicState _actor;

    private float _totalInjury;
    private float _totalRecovery;
    private float _totalMpCost;
    private float _totalMpRecovery;
    private float _totalDamage;
    private float _maxDamage;
    private int _maxDamageEnemyId;
    private float _soulPressDamageToOpponent;
    private float _soulPressDamageToSelf;

    /// <summary>
    /// Holds the ElaspedTime value at bind, and OnDying turns it into the survival duration in
    /// place.
    /// </summary>
    private float _liveTime;

    private List<SkillStatistics> _skillStatisticsList = new List<SkillStatistics>();
    /// <summary>
    /// Buff ids on this actor and on the target at the moment of the biggest skill-less hit; both
    /// lists are rebuilt together whenever that record is beaten.
    /// </summary>
    private BetterList<int> _selfBuffList = new BetterList<int>();
    private BetterList<int> _enemyBuffList = new BetterList<int>();
    /// <summary>
    /// Receives actor id, current health and camp after each health change; it is cleared on
    /// unbind, so it must be set again after every bind.
    /// </summary>
    private Callback<int, float, Camp> _hpChangedCallBack;

    public void SetHpChangedCallBack(Callback<int, float, Camp> callBack)
    {
        _hpChangedCallBack = callBack;
    }

    public List<SkillStatistics> SkillStatisticsList
    {
        get { return _skillStatisticsList; }
    }

    public ActorBasicState Actor
    {
        get { return _actor; }
        // Re-assigning the same actor does nothing. Only assigning null runs OnUnbind, and it runs
        // before _actor is overwritten, so the old actor is still there to unsubscribe from.
        set
        {
            if (_actor == value)
            {
                return;
            }

            if (value == null)
            {
                OnUnbind();
            }

            _actor = value;

            if (_actor != null)
            {
                OnBind();
            }
        }
    }

    public float TotalDamage
    {
        get { return _totalDamage; }
    }

    public float MaxDamage
    {
        get { return _maxDamage; }
    }

    public int MaxDamageEnemyId
    {
        get { return _maxDamageEnemyId; }
    }

    public float TotalInjury
    {
        get { return _totalInjury; }
    }

    public float SoulPressDamageToSelf
    {
        get { return _soulPressDamageToSelf; }
    }

    public float SoulPressDamageToOpponent
    {
        get { return _soulPressDamageToOpponent; }
    }

    public float TotalRecovery
    {
        get { return _totalRecovery; }
    }

    public float TotalMpCost
    {
        get { return _totalMpCost; }
    }

    public float TotalMpRecovery
    {
        get { return _totalMpRecovery; }
    }

    public BetterList<int> SelfBuffList
    {
        get { return _selfBuffList; }
    }

    public BetterList<int> EnemyBuffList
    {
        get { return _enemyBuffList; }
    }

    public float LiveTime
    {
        get { return _liveTime; }
    }

    #region Event

    private void OnBind()
    {
        _actor.OnHealthChangedEvent += OnHpChanged;
        _actor.OnManaChangedEvent += OnMpChanged;

        var attack = _actor.Attack;
        attack.OnHitEvent += OnHit;
        attack.OnCastSkillEvent += OnCastSkill;
        _actor.OnDyingEvent += OnDying;

        BattleStatisticsManager statisticsMgr = Singleton<BattleStatisticsManager>.Instance;

        // One pooled entry per skill present at bind time, keyed only by skill id; skills without
        // an entry have their hits and casts ignored.
        var skillList = attack.SkillList;
        for (int i = 0; i < skillList.Count; ++i)
        {
            SkillInstance skill = skillList[i];
            SkillStatistics skillStatistics = statisticsMgr.SkillStatisticsPool.Get();
            skillStatistics.Id = skill.Id;
            _skillStatisticsList.Add(skillStatistics);
        }

        _liveTime = statisticsMgr.ElaspedTime;
    }

    private void OnUnbind()
    {
        _totalInjury = 0;
        _totalRecovery = 0;
        _totalMpCost = 0;
        _totalMpRecovery = 0;
        _totalDamage = 0;
        _maxDamage = 0;
        _maxDamageEnemyId = 0;
        _liveTime = 0f;
        _soulPressDamageToSelf = 0;
        _soulPressDamageToOpponent = 0;
        _selfBuffList.Clear();
        _enemyBuffList.Clear();
        _hpChangedCallBack = null;
        BattleStatisticsManager statisticsMgr = Singleton<BattleStatisticsManager>.Instance;
        // Each entry is returned to the shared pool before the list is emptied, and the next bind
        // draws new ones.
        for (int i = 0; i < _skillStatisticsList.Count; ++i)
        {
            SkillStatistics stat = _skillStatisticsList[i];
            statisticsMgr.SkillStatisticsPool.Release(stat);
        }
        _skillStatisticsList.Clear();

        _actor.OnHealthChangedEvent -= OnHpChanged;
        _actor.OnManaChangedEvent -= OnMpChanged;

        var attack = _actor.Attack;
        attack.OnHitEvent -= OnHit;
        attack.OnCastSkillEvent -= OnCastSkill;
        _actor.OnDyingEvent -= OnDying;
    }

    private void OnHpChanged(float variation, ActorBasicState.HpChangeMiscType type)
    {
        // Negative variation is damage and positive is healing, e.g. -30 adds 30 to _totalInjury
        // and +12 adds 12 to _totalRecovery; zero takes the recovery branch and adds nothing.
        if (variation < 0)
        {
            _totalInjury -= variation;
        }
        else
        {
            _totalRecovery += variation;
        }
        if (_hpChangedCallBack != null)
        {
            _hpChangedCallBack(_actor.Id, _actor.Health, _actor.Attack.Camp);
        }
    }

    private void OnMpChanged(float variation)
    {
        // Same sign split for mana, e.g. -20 adds 20 to _totalMpCost.
        if (variation < 0)
        {
            _totalMpCost -= variation;
        }
        else
        {
            _totalMpRecovery += variation;
        }
    }

    /// <summary>
    /// Runs for hits dealt by this actor's attack. Trigger hits, targets that are not
    /// ActorAttackState, and hits landing while the target's MiscType is Hurt are ignored. The
    /// damage counted is whatever the target holds in LastInjury.
    /// </summary>
    private void OnHit(BaseAttackState attack, HitType type)
    {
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

        bool isInvalidHit = actor.MiscType == CharacterMiscType.Hurt;
        if (isInvalidHit)
        {
            return;
        }

        float lastInjury = actor.LastInjury;
        _totalDamage += lastInjury;
        // Soul press damage is split by whether attacker and target share a camp.
        if (attack.Camp == target.Camp)
        {
            _soulPressDamageToSelf += actor.LastSoulPressInjury;
        }
        else if (attack.Camp != target.Camp)
        {
            _soulPressDamageToOpponent += actor.LastSoulPressInjury;
        }

        ActorAttackState selfAttack = _actor.Attack;
        int skillId = attack.CurHitSkillId;
        // A nonzero skill id routes the hit to every entry with that id, and only hits with skill
        // id 0 can set the actor-wide maximum. E.g. with a record of 50, a skill-less hit of 80
        // becomes the record with this target's id and the current buffs of both sides, while a
        // hit of exactly 50 keeps the old record.
        if (skillId != 0)
        {
            for (int i = 0; i < _skillStatisticsList.Count; ++i)
            {
                SkillStatistics stat = _skillStatisticsList[i];
                if (stat.Id != skillId)
                {
                    continue;
                }
                stat.OnHit(selfAttack, target);
            }
        }
        else if (_maxDamage < lastInjury)
        {
            _maxDamage = lastInjury;
            _maxDamageEnemyId = actor.Id;
            _selfBuffList.Clear();
            ActorAttackState stat = selfAttack;
            var buffList = stat.BuffList;
            int count = buffList.Count;
            for (int i = 0; i < count; ++i)
            {
                var buff = buffList[i];
                _selfBuffList.Add(buff.Id);
            }
            _enemyBuffList.Clear();
            buffList = target.BuffList;
            count = buffList.Count;
            for (int i = 0; i < count; ++i)
            {
                var buff = buffList[i];
                _enemyBuffList.Add(buff.Id);
            }
        }
    }

    /// <summary>
    /// Casts are counted only for skills that had an entry at bind time.
    /// </summary>
    private void OnCastSkill(int skillId)
    {
        for (int i = 0; i < _skillStatisticsList.Count; ++i)
        {
            SkillStatistics stat = _skillStatisticsList[i];
            if (stat.Id != skillId)
            {
                continue;
            }
            stat.OnCastSkill();
        }
    }

    /// <summary>
    /// Turns the stored bind time into time survived, e.g. bound at 12 s and dying at 95 s gives
    /// 83; if the actor never dies the field keeps the bind time.
    /// </summary>
    private void OnDying(ActorBasicState actor)
    {
        _liveTime = Singleton<BattleStatisticsManager>.Instance.ElaspedTime - _liveTime;
    }
    #endregion
}
