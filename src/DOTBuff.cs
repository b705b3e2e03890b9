using UnityEngine;
using UnityEngine.Scripting;

/// <summary>
/// Damage over time from the caster every interval: a per-level amount (abs), or for Relative a
/// per-level fraction of the target's maximum health, capped at max.
/// </summary>
public class DOTBuff : IntervalBuff<DOTBuff.Values>
{
    public class Values
    {
        [Preserve]
        public float abs;

        [Preserve]
        public float relative;

        /// <summary>
        /// Cap on one tick of damage; 0 for no cap.
        /// </summary>
        [Preserve]
        public float max;
    }

    public DOTBuff()
    {
    }

    public DOTBuff(int id, float[] duration, int descId, int fxId, int flag, Values[] values, ValueChangeType changeType, float interval)
        : base(id, duration, descId, fxId, flag, values, changeType, interval)
    {
    }

    public override Buff DeepClone()
    {
        return new DOTBuff(Id, Duration, DescId, FxId, Flag, _values, _changeType, _interval);
    }

    protected override void OnTick(float delta)
    {
        ActorBasicState actor = _target.Actor;
        if (!actor.IsAlive)
        {
            return;
        }

        Values value = _values[Mathf.Min(Level, _values.Length) - 1];
        float damage = _changeType == ValueChangeType.Relative ? actor.MaxHealth * value.relative : value.abs;
        if (value.max > 0 && damage > value.max)
        {
            damage = value.max;
        }

        // The current buff id is set only around the DOT so damage handling can credit it.
        BuffManager buffMgr = Singleton<BuffManager>.Instance;
        buffMgr.CurBuffId = Id;
        actor.OnDOT(_caster, damage);
        buffMgr.CurBuffId = 0;
    }

    public override string GetDesc(int level)
    {
        float damage = 0;
        if (level <= _values.Length)
        {
            Values value = _values[level - 1];
            damage = _changeType == ValueChangeType.Relative ? value.relative : value.abs;
        }
        return string.Format(LanUtil.GetLanStr(DescId), damage, _interval, GetDuration(level));
    }
}
