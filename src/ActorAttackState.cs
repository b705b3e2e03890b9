using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The fighting side of an actor: attack values, skills and buffs. Buffs and skills tick every
/// frame; a buff whose time runs out removes itself.
/// </summary>
public class ActorAttackState : BaseAttackState
{
    private ActorBasicState _actor;
    private BaseAttackState _attacker;
    private float _atk;
    private float _def;
    private float _crit;
    private BattleAttributes _attributes = new BattleAttributes();
    private List<SkillInstance> _skillList = new List<SkillInstance>();
    private List<Buff> _buffList = new List<Buff>();
    private List<PassiveSkill> _passiveSkillList = new List<PassiveSkill>();

    public event Callback<BaseAttackState, HitType> OnHitEvent;
    public event Callback<int> OnCastSkillEvent;

    public ActorBasicState Actor
    {
        get
        {
            if (_actor == null)
            {
                _actor = GetComponent<ActorBasicState>();
            }
            return _actor;
        }
    }

    /// <summary>
    /// The one that hurt this actor last.
    /// </summary>
    public BaseAttackState Attacker
    {
        get { return _attacker; }
    }

    public float Atk
    {
        get { return _atk; }
        set { _atk = value; }
    }

    public float Def
    {
        get { return _def; }
        set { _def = value; }
    }

    /// <summary>
    /// Chance of a critical hit, in percent.
    /// </summary>
    public float Crit
    {
        get { return _crit; }
        set { _crit = value; }
    }

    public BattleAttributes Attributes
    {
        get { return _attributes; }
    }

    public List<SkillInstance> SkillList
    {
        get { return _skillList; }
    }

    public List<Buff> BuffList
    {
        get { return _buffList; }
    }

    void Update()
    {
        float mana = Actor.Mana;
        for (int i = 0; i < _skillList.Count; ++i)
        {
            _skillList[i].Tick(mana, _attributes.mpCostRatio);
        }

        // Backwards, because a buff that runs out removes itself from the list while ticking.
        float delta = Time.deltaTime;
        for (int i = _buffList.Count - 1; i >= 0; --i)
        {
            if (i < _buffList.Count)
            {
                _buffList[i].Tick(delta);
            }
        }
    }

    void OnDestroy()
    {
        for (int i = 0; i < _passiveSkillList.Count; ++i)
        {
            _passiveSkillList[i].Disable();
        }
        _passiveSkillList.Clear();
        for (int i = 0; i < _skillList.Count; ++i)
        {
            SkillUtil.ReleaseInstance(_skillList[i]);
        }
        _skillList.Clear();

        BuffManager buffMgr = Singleton<BuffManager>.Instance;
        for (int i = 0; i < _buffList.Count; ++i)
        {
            Buff buff = _buffList[i];
            buff.Disable();
            if (buffMgr != null)
            {
                buffMgr.ReleaseInstance(buff);
            }
        }
        _buffList.Clear();
    }

    /// <summary>
    /// Gives the actor the skill and the passive skills that come with it.
    /// </summary>
    public void AddSkill(Skill skill)
    {
        SkillInstance instance = SkillUtil.CreateInstance(Camp, skill);
        if (instance == null)
        {
            return;
        }
        _skillList.Add(instance);
        PassiveSkillConfig[] passiveSkills = SkillUtil.GetSkillPassiveSkillList(skill.id);
        for (int i = 0; passiveSkills != null && i < passiveSkills.Length; ++i)
        {
            PassiveSkill passiveSkill = Singleton<PassiveSkillManager>.Instance.CreateInstance(passiveSkills[i].id);
            if (passiveSkill != null)
            {
                passiveSkill.Level = passiveSkills[i].level;
                _passiveSkillList.Add(passiveSkill);
                passiveSkill.Enable(this);
            }
        }
    }

    /// <summary>
    /// The fighter's attack, sent by its behaviour FSM: casts the first ready skill at the target.
    /// The hit deals attack times the skill's factor less the target's defence, at least 1; a
    /// critical hit deals half as much again plus the crit damage bonus.
    /// </summary>
    public void AttackTarget(GameObject target)
    {
        ActorBasicState sufferer = target.GetComponent<ActorBasicState>();
        for (int i = 0; i < _skillList.Count; ++i)
        {
            SkillInstance skill = _skillList[i];
            if (skill.SkillState != SkillState.Ready || !CastSkill(skill.Id))
            {
                continue;
            }
            CurHitSkillId = skill.Id;
            float damage = Mathf.Max(1, _atk * skill.DamageFactor - sufferer.Attack.Def) * (1 + _attributes.finalDamagePct);
            bool isCrit = Random.value * 100 < _crit;
            if (isCrit)
            {
                damage *= 1.5f + _attributes.critDamagePct;
            }
            sufferer.OnHurt(this, damage, isCrit);
            return;
        }
    }

    public Buff FindBuff(int id)
    {
        for (int i = 0; i < _buffList.Count; ++i)
        {
            if (_buffList[i].Id == id)
            {
                return _buffList[i];
            }
        }
        return null;
    }

    public Buff GetBuff(BuffType type)
    {
        for (int i = 0; i < _buffList.Count; ++i)
        {
            if (_buffList[i].BaseType == type)
            {
                return _buffList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Removes every buff whose flag has any of the bits.
    /// </summary>
    public void ClearBuff(BuffFlag flag)
    {
        for (int i = _buffList.Count - 1; i >= 0; --i)
        {
            if (i < _buffList.Count && (_buffList[i].Flag & (int)flag) != 0)
            {
                RemoveBuff(_buffList[i].Id);
            }
        }
    }

    /// <summary>
    /// A buff the actor already has is refreshed with the new level and caster instead of being
    /// added twice.
    /// </summary>
    public void AddBuff(int id, int level, ActorAttackState caster)
    {
        Buff buff = FindBuff(id);
        if (buff != null)
        {
            buff.Reset(level, caster);
            return;
        }

        BuffManager buffMgr = Singleton<BuffManager>.Instance;
        if (Actor.ActorStateProxy.IsNegativeBuffImmune && buffMgr.IsNegativeBuff(id))
        {
            return;
        }
        buff = buffMgr.CreateInstance(id);
        if (buff == null)
        {
            return;
        }
        _buffList.Add(buff);
        buff.Enable(this, caster, level);
    }

    public void RemoveBuff(int id)
    {
        for (int i = 0; i < _buffList.Count; ++i)
        {
            Buff buff = _buffList[i];
            if (buff.Id != id)
            {
                continue;
            }
            // Taken out of the list first, so the buff's own teardown cannot find it again.
            _buffList.RemoveAt(i);
            buff.Disable();
            Singleton<BuffManager>.Instance.ReleaseInstance(buff);
            return;
        }
    }

    /// <summary>
    /// Reports a hit this actor dealt to sufferer. A normal hit also recovers the hit mana.
    /// </summary>
    public void OnHit(BaseAttackState sufferer, HitType hitType)
    {
        Sufferer = sufferer;
        if (hitType == HitType.Normal)
        {
            Actor.ModifyMana(_attributes.mpHitRecover);
        }
        if (OnHitEvent != null)
        {
            OnHitEvent(this, hitType);
        }
    }

    public override void OnHurt(BaseAttackState attacker)
    {
        _attacker = attacker;
        Actor.ModifyMana(_attributes.mpHurtRecover);
        base.OnHurt(attacker);
    }

    /// <summary>
    /// Casts a ready skill: pays its mana and starts its cooldown. A held actor casts nothing.
    /// </summary>
    public bool CastSkill(int skillId)
    {
        ActorBasicState actor = Actor;
        if (actor.SpecialState.IsDebar)
        {
            return false;
        }

        for (int i = 0; i < _skillList.Count; ++i)
        {
            SkillInstance skill = _skillList[i];
            if (skill.Id != skillId)
            {
                continue;
            }
            if (skill.SkillState != SkillState.Ready)
            {
                return false;
            }
            actor.ModifyMana(-skill.ManaCost * _attributes.mpCostRatio);
            skill.OnCastSkill(actor.Mana, _attributes.mpCostRatio);
            if (OnCastSkillEvent != null)
            {
                OnCastSkillEvent(skillId);
            }
            return true;
        }
        return false;
    }
}
