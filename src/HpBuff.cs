using UnityEngine;
using UnityEngine.Scripting;

/// <summary>
/// Changes the target's health every interval: a per-level amount, or a per-level fraction of its
/// maximum health for Relative. Losses are damage over time from the caster; gains are healing.
/// </summary>
public class HpBuff : IntervalBuff<HpBuff.Values>
{
    public class Values
    {
        public Values(float value, float maxValue)
        {
            this.value = value;
            this.maxValue = maxValue;
        }

        public Values()
        {
        }

        /// <summary>
        /// Change each interval; negative is a loss.
        /// </summary>
        [Preserve]
        public float value;

        /// <summary>
        /// Cap on the size of one change; 0 for no cap.
        /// </summary>
        [Preserve]
        public float maxValue;
    }

    public HpBuff()
    {
    }

    public HpBuff(int id, float[] duration, int descId, int fxId, int flag, Values[] values, ValueChangeType changeType, float interval)
        : base(id, duration, descId, fxId, flag, values, changeType, interval)
    {
    }

    public override Buff DeepClone()
    {
        return new HpBuff(Id, Duration, DescId, FxId, Flag, _values, _changeType, _interval);
    }

    protected override void OnTick(float delta)
    {
        ActorBasicState actor = _target.Actor;
        if (!actor.IsAlive)
        {
            return;
        }

        // Levels past the table use the last entry.
        Values value = _values[Mathf.Min(Level, _values.Length) - 1];
        float change = _changeType == ValueChangeType.Relative ? actor.MaxHealth * value.value : value.value;
        if (value.maxValue > 0 && Mathf.Abs(change) > value.maxValue)
        {
            change = change > 0 ? value.maxValue : -value.maxValue;
        }

        if (change < 0)
        {
            actor.OnDOT(_caster, -change);
        }
        else
        {
            actor.ModifyHealth(change * (actor.HpRecoverEnhancement + 1f), false, false);
        }
    }

    public override string GetDesc(int level)
    {
        float value = level <= _values.Length ? Mathf.Abs(_values[level - 1].value) : 0;
        return string.Format(LanUtil.GetLanStr(DescId), value, _interval, GetDuration(level));
    }
}
