/// <summary>
/// <see cref="PassiveSkill"/>
/// 受击触发：being hurt adds the buffs, with a per-level chance, when the hit and this actor meet
/// the conditions.
/// </summary>
public class HurtBuffSkill : PassiveSkill
{
    /// <summary>
    /// Trigger chance for each skill level, read by PassiveSkillUtil.IsTriggered with the current
    /// Level.
    /// </summary>
    private float[] _triggerChance;
    private AttackType _attackType;
    private ActorSpecialState.State _specialState;
    private ActorBaseState _baseState;

    public HurtBuffSkill() {}

    /// <param name="triggerChance">触发概率，各等级</param>
    /// <param name="attackType">受到的攻击类型</param>
    /// <param name="specialState">自身的特殊状态，None表示任意</param>
    /// <param name="baseState">自身的基础状态</param>
    public HurtBuffSkill(int id, bool isAwaysAdd, AffectTarget targetType, int descId, int nameId, BuffConfig[][] buffList, float delay,
        float[] triggerChance, AttackType attackType, ActorSpecialState.State specialState, ActorBaseState baseState, ActiveType enableType)
        : base(id, isAwaysAdd, targetType, descId, nameId, buffList, delay, enableType)
    {
        _triggerChance = triggerChance;
        _attackType = attackType;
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
        _attack.OnHurtEvent += OnHurt;
    }

    protected override void OnDisable()
    {
        _attack.OnHurtEvent -= OnHurt;
    }

    private void OnHurt()
    {
        if (_attack == null) return;

        BaseAttackState attacker = _attack.Attacker;
        // For Skill, a hurt counts only when the attacker is known and its CurHitSkillId is
        // nonzero; other attack types skip this check.
        if (_attackType == AttackType.Skill && (attacker == null || attacker.CurHitSkillId == 0)) return;

        // Unlike HitBuffSkill, the states checked are this actor's own (_basic), not those of the
        // actor that was struck.
        if (!_basic.SpecialState.IsInState(_specialState) || !_basic.IsInState(_baseState)) return;

        // The chance roll comes after every other condition has passed.
        if (!PassiveSkillUtil.IsTriggered(_triggerChance, Level)) return;

        AddBuff();
    }

    public override string GetDesc(int level)
    {
        // The language string for DescId takes the buff description as its single argument.
        return string.Format(LanUtil.GetLanStr(DescId), GetBuffDesc(level));
    }
}
