/// <summary>
/// <see cref="PassiveSkill"/>
/// 命中触发：this actor's successful hit adds the buffs, with a per-level chance, when the hit and
/// the sufferer meet the conditions.
/// </summary>
public class HitBuffSkill : PassiveSkill
{
    /// <summary>
    /// Trigger chance for each skill level, read by PassiveSkillUtil.IsTriggered with the current
    /// Level.
    /// </summary>
    private float[] _triggerChance;
    private AttackType _attackType;
    /// <summary>
    /// Consulted only when _attackType is Skill.
    /// </summary>
    private int _skillSlot;
    private ActorSpecialState.State _specialState;
    private ActorBaseState _baseState;

    public HitBuffSkill() {}

    /// <param name="triggerChance">触发概率，各等级</param>
    /// <param name="attackType">命中的攻击类型</param>
    /// <param name="skillSlot">技能槽位，0表示任意技能</param>
    /// <param name="specialState">受击者的特殊状态，None表示任意</param>
    /// <param name="baseState">受击者的基础状态</param>
    public HitBuffSkill(int id, bool isAwaysAdd, AffectTarget targetType, int descId, int nameId, BuffConfig[][] buffList, float delay,
        float[] triggerChance, AttackType attackType, int skillSlot, ActorSpecialState.State specialState, ActorBaseState baseState, ActiveType enableType)
        : base(id, isAwaysAdd, targetType, descId, nameId, buffList, delay, enableType)
    {
        _triggerChance = triggerChance;
        _attackType = attackType;
        _skillSlot = skillSlot;
        _specialState = specialState;
        _baseState = baseState;
    }

    public override PassiveSkill DeepClone()
    {
        // A shallow copy: the clone shares the _triggerChance array and the other reference fields
        // with this skill.
        return (PassiveSkill)MemberwiseClone();
    }

    protected override void OnEnable()
    {
        // OnDisable must remove this same handler, or a disabled skill would go on adding buffs.
        _attack.OnHitEvent += OnHit;
    }

    protected override void OnDisable()
    {
        _attack.OnHitEvent -= OnHit;
    }

    private void OnHit(BaseAttackState attack, HitType hitType)
    {
        // Only successful hits count; Normal, Trigger and DOT reports are ignored.
        if (hitType != HitType.Success) return;
        if (_attack == null) return;

        ActorAttackState target = _attack.Sufferer as ActorAttackState;
        // A hit on a sufferer that is not an ActorAttackState adds nothing.
        if (target == null) return;

        // For any other attack type, the skill slot is not checked.
        if (_attackType == AttackType.Skill && !PassiveSkillUtil.IsSkillHit(_attack, _skillSlot)) return;

        ActorBasicState sufferer = target.Actor;
        // The sufferer must match both its special state and its base state.
        if (!sufferer.SpecialState.IsInState(_specialState) || !sufferer.IsInState(_baseState)) return;

        // The chance roll comes last, so it is made only for hits that met every condition.
        if (!PassiveSkillUtil.IsTriggered(_triggerChance, Level)) return;

        AddBuff();
    }

    public override string GetDesc(int level)
    {
        // The language string for DescId takes the buff description as its single argument.
        return string.Format(LanUtil.GetLanStr(DescId), GetBuffDesc(level));
    }
}
