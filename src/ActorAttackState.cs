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
    private BattleAttributes _attributes = new BattleAttributes();
    private List<SkillInstance> _skillList = new List<SkillInstance>();
    private List<Buff> _buffList = new List<Buff>();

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

        buff = Singleton<BuffManager>.Instance.CreateInstance(id);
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
