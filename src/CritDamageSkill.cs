/*
 * Passive skill that adds its buffs whenever the owner's attack lands a successful hit and the
 * sufferer's actor reports the hit as a crit. It subscribes to the attack's hit event while it is
 * enabled.
 */
using UnityEngine;

/// <summary>
/// <see cref="PassiveSkill"/>
/// 暴击伤害技能
/// </summary>
public class CritDamageSkill : PassiveSkill
{
    // 构造函数
    public CritDamageSkill() {}
    public CritDamageSkill(int id, bool isAwaysAdd, AffectTarget targetType, int descId, int nameId, BuffConfig[][] buffList, float delay, ActiveType enableType)
        : base(id, isAwaysAdd, targetType, descId, nameId, buffList, delay, enableType)
    {
        // Unsuitable settings only log warnings in debug builds; the skill is still built with
        // them.
        if (Global.DEBUG && targetType == AffectTarget.Attacker)
        {
            Debug.LogWarning(string.Format("CritDamageSkill: invalid Target type {0}!", targetType));
        }

        if (Global.DEBUG && targetType == AffectTarget.Sufferer && delay > 0.0f)
        {
            Debug.LogWarning("CritDamageSkill: can't delay when target type is Sufferer!");
        }
    }

    /// <summary>
    /// The clone passes the source's BuffList reference to the base constructor.
    /// </summary>
    protected CritDamageSkill(CritDamageSkill source) : base(source.Id, source.IsAwaysAdd, source.TargetType, source.DescId, source.NameId, source.BuffList, source.Delay, source.EnableType)
    {
    }

    public override PassiveSkill DeepClone()
    {
        return new CritDamageSkill(this);
    }

    protected override void OnEnable()
    {
        // OnEnable and OnDisable subscribe and unsubscribe the same handler, so each enable needs
        // a matching disable, and _attack must be set by then.
        _attack.OnHitEvent += OnHit;
    }

    protected override void OnDisable()
    {
        _attack.OnHitEvent -= OnHit;
    }

    private void OnHit(BaseAttackState attack, HitType hitType)
    {
        if (hitType != HitType.Success) return;
        // Failed or other hit types return above, before anything else is checked.
        if (_attack == null) return;

        //有技能目标时， 需要判断技能目标是否暴击
        ActorAttackState target = _attack.Sufferer as ActorAttackState;
        // The sufferer is cast to an actor; a sufferer that is not an ActorAttackState yields null
        // and no buff is added.
        if (target != null && target.Actor.IsCritHurt)
        {
            AddBuff();
        }
    }

    public override string GetDesc(int level)
    {
        return string.Format(LanUtil.GetLanStr(DescId), GetBuffDesc(level));
    }
}
