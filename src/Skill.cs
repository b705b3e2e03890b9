/*
 * Tracks the battle state of an active skill and builds instances of it from configuration.
 * SkillInstance derives a flag-combined SkillState from cooldown and mana, and raises
 * SkillStateChangedEvent only when the combined value changes. OnCastSkill starts a cooldown, and
 * Tick, called with the current mana, ends it once fixed time has run past the cooldown. SkillUtil
 * takes instances from a battle object pool and initializes them with damage and cooldown scaled
 * by the camp's global battle attributes; ReleaseInstance returns them to the pool.
 */
using System;
using UnityEngine;

public class SkillInstance
{
    private int _id;
    private int _slot;
    private int _animatorSlot = 1;
    
    private float _manaCost;
    private float _cd;
    private float _damageFactor = 1.0f;
    private float _additionalTenacity;

    private bool _isCooling;
    private float _lastCastTime;

    private bool _hasEnoughMp = true;
    private SkillState _skillState;

    // SkillState更新事件
    public event Callback<SkillState> SkillStateChangedEvent;

    public SkillInstance()
    {
    }


    public SkillInstance(int id, int slot, float manaCost, float cd, 
        float damageFactor, float additionalTenacity)
    {
        _id = id;
        _slot = slot;
        _manaCost = manaCost;
        _cd = cd;
        _damageFactor = damageFactor;
        _additionalTenacity = additionalTenacity;
    }
    
    /// <summary>
    /// 技能Id
    /// </summary>
    public int Id { get { return _id; } }

    /// <summary>
    /// 技能插槽
    /// </summary>
    public int Slot { get { return _slot; } }

    public int AnimatorSlot
    {
        get { return _animatorSlot; }
        set { _animatorSlot = value; }
    }

    /// <summary>
    /// The setters of IsCooling and HasEnoughMp recompute SkillState only when the flag changes, so
    /// repeated Ticks with the same outcome raise no event.
    /// </summary>
    public bool IsCooling
    {
        get { return _isCooling; }
        private set
        {
            if (_isCooling == value)
            {
                return;
            }
            _isCooling = value;
            UpdateSkillState();
        }
    }

    /// <summary>
    /// 蓝耗
    /// </summary>
    public float ManaCost { get { return _manaCost; } }

    /// <summary>
    /// 伤害系数
    /// </summary>
    public float DamageFactor { get { return _damageFactor; } }

    /// <summary>
    /// 附加韧性
    /// </summary>
    public float AdditionalTenacity { get { return _additionalTenacity; } }

    /// <summary>
    /// 魔法值是否足够
    /// </summary>
    public bool HasEnoughMp 
    {
        get { return _hasEnoughMp; }
        private set 
        {
            if (_hasEnoughMp == value)
            {
                return;
            }
            _hasEnoughMp = value;
            UpdateSkillState();
        }
    }

    /// <summary>
    /// Starts from Ready and ORs in Cooling and NotEnoughMp, so a skill that is both cooling and
    /// short of mana reports Ready|Cooling|NotEnoughMp.
    /// </summary>
    private void UpdateSkillState()
    {
        SkillState state = global::SkillState.Ready;
        if (_isCooling)
        {
            state |= global::SkillState.Cooling;
        }
        if (!_hasEnoughMp)
        {
            state |= global::SkillState.NotEnoughMp;
        }

        SkillState = state;
    }

    /// <summary>
    /// Overrides the derived state directly; the next change to cooling or mana recomputes it from
    /// those two flags.
    /// </summary>
    public void SetSkillState(SkillState state)
    {
        SkillState = state;
    }

    public SkillState SkillState
    {
        get { return _skillState; }
        private set
        {
            if (_skillState == value)
            {
                return;
            }
            _skillState = value;
            if (SkillStateChangedEvent != null)
            {
                SkillStateChangedEvent(_skillState);
            }
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init(int id, int slot, float manaCost, float cd, float damageFactor, float additionalTenacity)
    {
        _id = id;
        _slot = slot;
        _manaCost = manaCost;
        _cd = cd;
        _damageFactor = damageFactor;
        _additionalTenacity = additionalTenacity;

        // Fields are written directly rather than through the setters, so reinitializing a pooled
        // instance raises no SkillStateChangedEvent.
        _isCooling = false;
        _lastCastTime = 0f;
        _hasEnoughMp = true;
        _skillState = global::SkillState.Ready;
    }

    /// <summary>
    /// 执行技能时重新计算技能状态
    /// 
    /// 技能执行时，技能状态为Ready，注意这里还没调用Tick，进入这里是因为当前技能可以执行
    /// </summary>
    public void Tick(float mana, float mpCostRatio)
    {
        // Example: with mana 40, ManaCost 50 and mpCostRatio 0.8 the skill needs 40, so
        // HasEnoughMp is true.
        HasEnoughMp = mana >= _manaCost * mpCostRatio;

        // 检查是否冷却完毕
        if (_isCooling && 
            TimeManager.Instance.FixedTime - _lastCastTime > _cd)
        {
            // The cooldown ends only when strictly more than _cd seconds of fixed time have passed
            // since the last cast.
            IsCooling = false;
        }
    }

    public float CDLeft
    {
        get
        {
            // Clamped at zero. Example: with cd 8, cast at time 10 and now at 13, it returns 5.
            return Mathf.Max(0, _cd - (TimeManager.Instance.FixedTime - _lastCastTime));
        }
    }

    public float CD { get { return _cd; } }
    /// <summary>
    /// Changes only the cooldown length; an ongoing cooldown is measured against the new value on
    /// the next Tick or CDLeft read.
    /// </summary>
    public void ResetCd(float cd)
    {
        _cd = cd;
    }

    /// <summary>
    /// Starts the cooldown at the current fixed time and checks mana against whatever value the
    /// caller passes.
    /// </summary>
    public void OnCastSkill(float mana, float mpCostRatio)
    {
        HasEnoughMp = mana >= _manaCost * mpCostRatio;
        IsCooling = true;
        _lastCastTime = TimeManager.Instance.FixedTime;
    }
}

/// <summary>
/// Serializable pair of a skill id and its enhancement, which CreateInstance adds to 1 together
/// with the slot's global enhancement.
/// </summary>
[Serializable]
public struct Skill
{
    public int id;
    public float enhanceFactor;

    public Skill(int id, float enhanceFactor)
    {
        this.id = id;
        this.enhanceFactor = enhanceFactor;
    }
}

public class SkillUtil
{
    /// <summary>
    /// 创建技能实例
    /// </summary>
    /// <param name="skill">技能信息</param>
    public static SkillInstance CreateInstance(Camp camp, Skill skill)
    {
        SkillConfigs configMgr = Singleton<ConfigManager>.Instance.Skill;
        SkillConfig skillCfg = configMgr.GetConfigById(skill.id);
        if (skillCfg == null)
        {
            return null;
        }
        GlobalBattleAttributeInfo globalAttribute = Singleton<GameManager>.Instance.Battle.GetGlobalAttribute(camp);
        float gloablSkillEnhance = GetGloablSkillEnhanceFactor(globalAttribute, skillCfg.Slot);
        // Example: PowerFactor 2, enhanceFactor 0.1 and a global enhancement of 0.05 give 2 × 1.15
        // = 2.3.
        float damageFactor = skillCfg.PowerFactor * (1.0f + skill.enhanceFactor + gloablSkillEnhance);
        if (Global.LOG)
        {
            Debug.Log(string.Format("Init skill {0}, power: {1}, enhance: {2}, global enhance: {3}!",
                skill.id, skillCfg.PowerFactor, skill.enhanceFactor, gloablSkillEnhance));
        }
        // SkillCDPct is scaled by 0.0001: a value of -2000 gives a multiplier of 0.8, turning a 10
        // s cooldown into 8 s.
        float decayedCd = (1 + globalAttribute.SkillCDPct * 0.0001f);

        // Instances come from the pool, and Init overwrites all per-skill state. They go back
        // through ReleaseInstance.
        SkillInstance instance = BattleObjectPool.Instance.SkillInstancePool.Get();
        instance.Init(skill.id, skillCfg.Slot, skillCfg.Cost, skillCfg.Cd * decayedCd, 
            damageFactor, skillCfg.AdditionalTenacity);

        return instance;
    }

    /// <summary>
    /// 销毁技能实例
    /// </summary>
    /// <param name="skillInstance"></param>
    public static void ReleaseInstance(SkillInstance skillInstance)
    {
        BattleObjectPool.Instance.SkillInstancePool.Release(skillInstance);
    }

    /// <summary>
    /// Slots 1 to 3 map to their per-slot damage percentage scaled by 0.0001, so 1500 gives 0.15;
    /// any other slot gets 0.
    /// </summary>
    public static float GetGloablSkillEnhanceFactor(GlobalBattleAttributeInfo globalAttribute, int slot)
    {
        float percent = 0;
        switch (slot)
        {
            case 1:
                percent = globalAttribute.Skill1DamagePct;
                break;
            case 2:
                percent = globalAttribute.Skill2DamagePct;
                break;
            case 3:
                percent = globalAttribute.Skill3DamagePct;
                break;
            default:
                break;
        }
        return percent * 0.0001f;
    }

    /// <summary>
    /// Returns null for an unknown skill id; otherwise returns the config's passive-skill array as
    /// stored.
    /// </summary>
    public static PassiveSkillConfig[] GetSkillPassiveSkillList(int skillId)
    {
        SkillConfigs configMgr = Singleton<ConfigManager>.Instance.Skill;
        SkillConfig skillCfg = configMgr.GetConfigById(skillId);
        if (skillCfg == null)
        {
            return null;
        }

        return skillCfg.PassiveSkill;
    }
}
