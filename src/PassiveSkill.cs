/*
 * Defines per-level buff settings and the abstract passive-skill prototype that applies those
 * buffs to actors. Enable caches the owner's attack state, adjusts the delay once and then runs
 * the subclass hook OnEnable. Subclasses call AddBuff or RemoveBuff when their trigger conditions
 * change, and Disable clears the cached state and any pending timer. AddBuff either applies buffs
 * at once or schedules one delayed application through the timer manager. The application then
 * resolves receivers from TargetType and adds every buff in the BuffList row for the current
 * Level, so Level must be set before buffs are added or described.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Buff配置
/// </summary>
public class BuffConfig
{
    /// <summary>
    /// Buff id, used to look up the BuffManager template and to find or remove the buff on a
    /// target; level is the buff's own level, passed to AddBuff and GetDesc.
    /// </summary>
    public int     id;
    public int     level;
    /// <summary>
    /// 施加buff生效的延时
    /// </summary>
    public float delay;

    public BuffConfig() { }

    /// <summary>
    /// Two-argument form sets delay to 0.
    /// </summary>
    public BuffConfig(int id, int level)
    {
        this.id = id;
        this.level = level;
        this.delay = 0;
    }

    public BuffConfig(int id, int level, float delay)
    {
        this.id = id;
        this.level = level;
        this.delay = delay;
    }
}

/// <summary>
/// 被动技能原型
/// </summary>
public abstract class PassiveSkill : IDeepCloneable<PassiveSkill>
{
    /// <summary>
    /// Selects which actors AddBuffImpl and RemoveBuff resolve as receivers. Self, Teammates and
    /// AllEnemies are relative to the owner's camp, Sufferer and Attacker are read from the owner's
    /// attack state at application time, and Weakness is whatever LevelManager.FindFrailestActor
    /// returns for the owner's camp.
    /// </summary>
    public enum AffectTarget
    {
        /// <summary>
        /// 技能释放者是自己
        /// </summary>
        Self,

        /// <summary>
        /// 技能释放者是自己的伙伴
        /// </summary>
        Teammates,

        /// <summary>
        /// 技能释放者是敌方
        /// </summary>
        AllEnemies,

        /// <summary>
        /// 接受者是受害者
        /// </summary>
        Sufferer,

        /// <summary>
        /// 接受者是攻击者
        /// </summary>
        Attacker,

        /// <summary>
        /// 己方魂灵
        /// </summary>
        SelfSkeleton,

        /// <summary>
        ///敌方魂灵
        /// </summary>
        EnemySkeleton,

        /// <summary>
        /// 自身友方血量最低的单位
        /// </summary>
        Weakness,
    }

    /// <summary>
    /// 触发性被动技能的生效类型
    /// </summary>
    public enum ActiveType
    {
        /// <summary>
        /// 无
        /// </summary>
        None,

        /// <summary>
        /// Delay偏移为负
        /// 如Delay为0.2，那么偏移为-0.2 = 0.2 * passiveSkillDelayOffsetPct
        /// 因为passiveSkillDelayOffsetPct为负值，那么最终Delay为 0.2 - 0.2*passiveSkillDelayOffsetPct
        /// </summary>
        DelayOffset,
    }

    /// <summary>
    /// Skill id; also reported to the owning actor through OnTriggerBuff and used to look up the
    /// template for debug names.
    /// </summary>
    private int _id;

    /// <summary>
    /// 是否每次都添加
    /// </summary>
    private bool _isAwaysAdd;

    /// <summary>
    /// buff加在谁身上
    /// </summary>
    private AffectTarget _targetType;

    /// <summary>
    /// 技能描述Id
    /// </summary>
    private int _descId;

    /// <summary>
    /// 技能名称Id
    /// </summary>
    private int _nameId;

    /// <summary>
    /// 延时生效
    /// </summary>
    private float _delay;

    /// <summary>
    /// When this is DelayOffset, Enable subtracts the owner's passiveSkillDelayOffset from _delay
    /// before clamping the delay at zero.
    /// </summary>
    private ActiveType _enableType;

    /// <summary>
    /// 被动技能的buff列表
    /// </summary>
    /// <remarks>
    /// 数组的数组
    /// 例如：
    /// 水滴Lv.3,对应4个buff[2][0]{id:1,ls:3},[3][0]{id:1,ls:1}, [2] , [3]
    /// </remarks>
    private BuffConfig[][] _buffList;

    /// <summary>
    /// Pending delayed application. It is non-null only between AddBuff scheduling it and the timer
    /// firing or being cancelled, and while it is set, further AddBuff calls schedule nothing.
    /// </summary>
    private TimerEvent _delayAddTimer;


    /// <summary>
    /// 被动技能级别
    /// </summary>
    private int _level = 1;

    /// <summary>
    /// 是否已生效
    /// </summary>
    private bool _isEnabled;

    // 缓存引用
    protected ActorAttackState _attack;
    /// <summary>
    /// Both cached references are set in Enable and cleared in Disable, so they are valid only
    /// while the skill is enabled.
    /// </summary>
    protected ActorBasicState _basic;

    //判断技能buff是否触发
    private bool _isTriggered = false;
    /// <summary>
    /// Set once an application gets past the debar check and resolves its targets; cleared only by
    /// Disable.
    /// </summary>
    public bool IsTriggered { get { return _isTriggered; } }

    /// <summary>
    /// Always empty, so the debug messages that use it print no actor name.
    /// </summary>
    public string ActorName { get { return string.Empty; } }

    public PassiveSkill() { }

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="id">唯一ID</param>
    /// <param name="isAwaysAdd">是否每次都添加</param>
    /// <param name="targetType">目标类型</param>
    /// <param name="descId">技能描述Id</param>
    /// <param name="nameId">技能名称Id</param>
    /// <param name="buffList">技能所加的buff列表</param>
    /// <param name="delay">延迟时间</param>
    /// <param name="enableType">生效类型</param>
    public PassiveSkill(int id, bool isAwaysAdd, AffectTarget targetType, int descId, int nameId, BuffConfig[][] buffList, float delay, ActiveType enableType)
	{
        _id = id;
        _isAwaysAdd = isAwaysAdd;
        _targetType = targetType;
        _descId = descId;
        _nameId = nameId;
        _buffList = buffList;
        _delay = delay;
        _enableType = enableType;
	}

    /// <summary>
    /// 是否已生效
    /// </summary>
    [Newtonsoft.Json.JsonIgnore]
    public bool IsEnabled { get { return _isEnabled; } }

    public int Id { get { return _id; } set { _id = value; } }
    /// <summary>
    /// Level is excluded from JSON, so a deserialized template keeps the field default of 1 until a
    /// caller assigns a level.
    /// </summary>
    [Newtonsoft.Json.JsonIgnore]
    public int Level { get { return _level; } set { _level = value; } }
    public float Delay { get { return _delay; } set { _delay = value; } }
    public ActiveType EnableType { get { return _enableType; } set { _enableType = value; } }
    public bool IsAwaysAdd { get { return _isAwaysAdd; } set { _isAwaysAdd = value; } }
    public AffectTarget TargetType { get { return _targetType; } set { _targetType = value; } }
    public int DescId { get { return _descId; } set { _descId = value; } }
    public int NameId { get { return _nameId; } set { _nameId = value; } }
    public BuffConfig[][] BuffList { get { return _buffList; } set { _buffList = value; } }

    public abstract PassiveSkill DeepClone();

    /// <summary>
    /// A second call while already enabled returns before touching any state, so the delay offset
    /// is applied at most once per enable.
    /// </summary>
    public void Enable(ActorAttackState attack)
    {
        if (attack == null && Global.DEBUG)
        {
            Debug.LogError("Actor is null!");
        }

        if (_isEnabled)
        {
            return;
        }
        _isEnabled = true;

        _attack = attack;
        _basic = _attack.Actor;

        // 延时偏移
        if (_enableType == ActiveType.DelayOffset)
        {
            // Example: with _delay 0.5 and passiveSkillDelayOffset 0.2 the delay becomes 0.3; with
            // an offset of 0.8 it would be -0.3, which the next line clamps to 0.
            _delay -= attack.Attributes.passiveSkillDelayOffset;
        }
        _delay = Mathf.Max(0, _delay);

        // OnEnable runs last, so subclasses already see _attack, _basic and the final delay.
        OnEnable();
    }

    public void Disable()
    {
        if (!_isEnabled)
        {
            return;
        }

        // Order matters: the actor is told the trigger is off and OnDisable runs while _attack is
        // still set, so a subclass can still call RemoveBuff from OnDisable. Only after that are
        // the cached references cleared and any pending delayed application cancelled.
        _isEnabled = false;
        _isTriggered = false;
        _attack.Actor.OnTriggerBuff(Id, false);
        OnDisable();

        _attack = null;
        _basic = null;

        if (_delayAddTimer != null)
        {
            _delayAddTimer.Cancel();
            _delayAddTimer = null;
        }
    }

    protected virtual void OnEnable()
    {
    }

    protected virtual void OnDisable()
    {
    }

    /// <summary>
    /// Joins the descriptions of the buffs in the row for the given level, with level 1 reading row
    /// 0. Example: row {buff 6 lv1, buff 7 lv1} yields desc(6,1) + "," + desc(7,1). A level above
    /// the row count returns an empty string, and buffs with no template are skipped.
    /// </summary>
    public virtual string GetBuffDesc(int level)
    {
        if (level > _buffList.Length)
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning(string.Format("Passive skill {0}, No buff for level {1}", _id, level));
            }
            return string.Empty;
        }

        StringBuilder desc = new StringBuilder();
        BuffManager buffManager = Singleton<BuffManager>.Instance;
        BuffConfig[] buffConfigs = _buffList[level - 1];
        for (int i = 0, num = buffConfigs.Length; i < num; ++i)
        {
            BuffConfig buffConfig = buffConfigs[i];

            // buff模板
            Buff template = buffManager.GetTemplate(buffConfig.id);
            if (template == null)
            {
                continue;
            }

            if (i == (num - 1))
            {
                desc.Append(template.GetDesc(buffConfig.level));
            }
            else
            {
                desc.Append(template.GetDesc(buffConfig.level)).Append(',');
            }
        }

        return desc.ToString();
    }

    /// <summary>
    /// Returns an empty string unless a subclass overrides it.
    /// </summary>
    public virtual string GetDesc(int level)
    {
        return string.Empty;
    }

    /// <summary>
    /// 释放技能
    /// </summary>
    protected void AddBuff()
    {
        // With a positive delay only one timer exists at a time, so repeated triggers before it
        // fires are absorbed rather than queued. With a zero delay the buffs are applied
        // synchronously.
        if (_delay > 0)
        {
            if (_delayAddTimer == null)
            {
                _delayAddTimer = Singleton<TimerEventMgr>.Instance.Add(_delay, DoDelayAddBuff, TimeType.Fixed);
            }
        }
        else
        {
            AddBuffImpl();
        }
    }

    // 定时添加所有buff
    private void DoDelayAddBuff()
    {
        // Clearing the field before applying lets the next AddBuff schedule a new timer, and it
        // stops Disable or RemoveBuff from cancelling a timer that has already fired.
        _delayAddTimer = null;
        AddBuffImpl();
    }

    // 添加buff
    private void AddBuffImpl()
    {
        // While the owner is debarred nothing is applied and the triggered flag is left unchanged.
        // A delayed application also passes through this check, so the state at firing time
        // decides.
        if (_attack.Actor.SpecialState.IsDebar) // 当角色被禁锢的时候：不放技能
        {
            if (Global.DEBUG)
            {
                PassiveSkill skillItem = Singleton<PassiveSkillManager>.Instance.GetTemplate(Id);
                string nameIdStr = skillItem.NameId == 0 ? Id.ToString() : LanUtil.GetLanStr(skillItem.NameId);
                Debug.Log(string.Format("{0}被禁锢，无法触发:{1} time:{2}", ActorName, nameIdStr, TimeManager.Instance.SystemTime));
            }
            return;
        }

        switch (TargetType)
        {
            case AffectTarget.Self:
                AddBuffImpl(_attack, _attack);
                break;
            case AffectTarget.Sufferer:
                // The `as` cast yields null if the sufferer is not an ActorAttackState, and the
                // per-target overload then returns without effect.
                AddBuffImpl(_attack, _attack.Sufferer as ActorAttackState);
                break;
            case AffectTarget.Attacker:
                BaseAttackState attacker = _attack.Attacker;
                // If the attacker state has a parent, the buffs go to the parent instead.
                if (attacker.Parent != null)
                {
                    attacker = attacker.Parent;
                }
                AddBuffImpl(_attack, attacker as ActorAttackState);
                break;
            case AffectTarget.SelfSkeleton:
                // When the camp has no skeleton no buff is added, but the skill is still marked
                // triggered below.
                ActorBasicState basicSelfSkeleton = Singleton<LevelManager>.Instance.FindSkeleton(_attack.Camp);
                if(basicSelfSkeleton != null)
                {
                    AddBuffImpl(_attack, basicSelfSkeleton.Attack);
                }
                break;
            case AffectTarget.EnemySkeleton:
                // The opposing camp is found by flipping Player and Enemy; any camp other than
                // Player maps to Player.
                ActorBasicState basicEnemySkeleton = Singleton<LevelManager>.Instance.FindSkeleton(_attack.Camp == Camp.Player ? Camp.Enemy : Camp.Player);
                if (basicEnemySkeleton != null)
                {
                    AddBuffImpl(_attack, basicEnemySkeleton.Attack);
                }
                break;
            case AffectTarget.Weakness:
                ActorBasicState basicActor = Singleton<LevelManager>.Instance.FindFrailestActor(_attack.Camp);
                if (basicActor != null)
                {
                    AddBuffImpl(_attack, basicActor.Attack);
                }
                break;
            default:
                {
                        // Only Teammates and AllEnemies reach this branch. Each actor in the camp
                        // list returned by LevelManager receives the buffs through its attack
                        // state.
                        LevelManager levelManager = Singleton<LevelManager>.Instance;
                        List<ActorBasicState> attackStateList = null;
                        Camp camp = _attack.Camp;
                        if (TargetType == AffectTarget.Teammates)
                        {
                            attackStateList = levelManager.GetActorList(camp);
                        }
                        else if (TargetType == AffectTarget.AllEnemies)
                        {
                            attackStateList = levelManager.GetActorList(camp == Camp.Player ? Camp.Enemy : Camp.Player);
                        }

                        for (int i = 0; i < attackStateList.Count; ++i)
                        {
                            AddBuffImpl(_attack, attackStateList[i].Attack);
                        }
                    }
                break;
        }

        // output skil id
        if (Global.DEBUG && _attack.Actor.FormType == FormType.Skeleton && SoulSkeletonMgr.IsSkeletonSkill(Id))
        {
            PassiveSkill skillItem = Singleton<PassiveSkillManager>.Instance.GetTemplate(Id);
            Debug.Log(string.Format("{0}触发了{1} time:{2}", ActorName, LanUtil.GetLanStr(skillItem.NameId), TimeManager.Instance.SystemTime));
        }

        // The skill is marked triggered and reported to the actor after the target switch, whether
        // or not any target actually received a buff.
        _isTriggered = true;
        _attack.Actor.OnTriggerBuff(Id, true);
    }

    /// <summary>
    /// Applies every buff in the row for _level to one target, passing the caster along with each
    /// buff. Unless IsAwaysAdd is set, a buff id already present on the target is skipped, so such
    /// a skill adds each buff at most once per target; with the flag set, AddBuff is called on
    /// every application.
    /// </summary>
    private void AddBuffImpl(ActorAttackState caster, ActorAttackState target)
    {
        if (target == null)
        {
            return;
        }

        // 添加buff
        if (_level > _buffList.Length)
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning(string.Format("Passive skill {0}, No buff for level {1}", _id, _level));
            }
            return;
        }
        // The row index is level minus one, so level 2 reads _buffList[1].
        BuffConfig[] buffList = _buffList[_level - 1];

        for (int i = 0; i < buffList.Length; ++i)
        {
            BuffConfig buffInfo = buffList[i];
            int buffId = buffInfo.id;
            Buff findBuff = target.FindBuff(buffId);
            if (findBuff != null && !_isAwaysAdd)
            {
                if (Global.LOG)
                {
                    Debug.Log(string.Format("Buff {0} is already exist ignore add {1}.", buffId, Time.unscaledTime));
                }
                continue;
            }
            if (Global.LOG)
            {
                Debug.Log(string.Format("Add buff {0}, {1}.", buffId, Time.unscaledTime));
            }
            target.AddBuff(buffId, buffInfo.level, caster);
        }
    }

    /// <summary>
    /// 移除技能
    /// </summary>
    protected void RemoveBuff()
    {
        // Resolves targets the same way as AddBuffImpl. Weakness, Sufferer and Attacker only log,
        // because the actor that received those buffs is not stored.
        switch (TargetType)
        {
            case AffectTarget.Self:
                RemoveBuff(_attack);
                break;
            case AffectTarget.SelfSkeleton:
            {
                ActorBasicState basicActor = Singleton<LevelManager>.Instance.FindSkeleton(_attack.Camp);
                if(basicActor != null)
                {
                    RemoveBuff(basicActor.Attack);
                }                
            }
                break;
            case AffectTarget.EnemySkeleton:
            {
                ActorBasicState basicActor = Singleton<LevelManager>.Instance.FindSkeleton(_attack.Camp == Camp.Player ? Camp.Enemy : Camp.Player);
                if (basicActor != null)
                {
                    RemoveBuff(basicActor.Attack);
                }
            }
                break;
            case AffectTarget.Weakness:
            {
                if (Global.DEBUG)
                {
                    Debug.Log("Can't remove buff when target is Weakness!");
                }
            }
                break;
            case AffectTarget.Sufferer:
            case AffectTarget.Attacker:
            {
                if (Global.DEBUG)
                {
                    Debug.LogWarning("Can't remove buff when target is Sufferer or Attacker!");
                }
            }
                break;
            default:
            {
                    LevelManager levelManager = Singleton<LevelManager>.Instance;
                    List<ActorBasicState> attackStateList = null;
                    Camp camp = _attack.Camp;
                    if (TargetType == AffectTarget.Teammates)
                    {
                        attackStateList = levelManager.GetActorList(camp);
                    }
                    else if (TargetType == AffectTarget.AllEnemies)
                    {
                        attackStateList = levelManager.GetActorList(camp == Camp.Player ? Camp.Enemy : Camp.Player);
                    }
                    
                    for (int i = 0; i < attackStateList.Count; ++i)
                    {
                        RemoveBuff(attackStateList[i].Attack);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Any pending delayed application is cancelled before removal, so a scheduled add cannot land
    /// after the buffs were removed. A null target returns before this, leaving the timer running.
    /// </summary>
    private void RemoveBuff(ActorAttackState target)
    {
        if (target == null)
        {
            return;
        }

        if (_delayAddTimer != null)
        {
            _delayAddTimer.Cancel();
            _delayAddTimer = null;
        }

        if (_level > _buffList.Length)
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning(string.Format("Passive skill {0}, No buff for level {1}", _id, _level));
            }
            return;
        }

        // 移除buff
        BuffConfig[] buffList = _buffList[_level - 1];
        // Removes every buff id in the current level row from the target, whether or not this
        // skill was the one that added it.
        foreach (BuffConfig buffInfo in buffList)
        {
            target.RemoveBuff(buffInfo.id);
        }
    }
}
