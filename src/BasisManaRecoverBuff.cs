/*
 * Timed buff that tops up the target actor's mana on each tick. The interval is written to the
 * base's UpdateInterval by the constructor and by the Interval setter, which Init goes through, so
 * the tick rate and the field stay in step. Each tick picks the level's value, turns it into an
 * amount and clamps it to the room left under the cap.
 */
using UnityEngine;

/// <summary>
/// Recovers the target's mana every interval: a per-level amount, or a per-level fraction of its
/// maximum mana when isRelative. Recovery stops at maxRatio of the maximum mana.
/// </summary>
public class BasisManaRecoverBuff : Buff
{
    private float[] _value;
    private bool _isRelative;
    private float _interval;
    /// <summary>
    /// Fraction of MaxMana that recovery fills up to; 1 allows a full bar.
    /// </summary>
    private float _maxRatio;

    public BasisManaRecoverBuff()
    {
    }

    public BasisManaRecoverBuff(int id, float[] duration, int descId, int fxId, int flag, float[] value, bool isRelative, float interval, float maxRatio)
        : base(id, duration, descId, fxId, flag)
    {
        _value = value;
        _isRelative = isRelative;
        _interval = interval;
        _maxRatio = maxRatio;
        UpdateInterval = interval;
    }

    public float[] Value
    {
        get { return _value; }
        set { _value = value; }
    }

    public float Interval
    {
        get { return _interval; }
        set
        {
            _interval = value;
            UpdateInterval = value;
        }
    }

    public void Init(int id, float[] duration, int descId, int fxId, int flag, float[] value, bool isRelative, float interval, float maxRatio)
    {
        Init(id, duration, descId, fxId, flag);
        _value = value;
        _isRelative = isRelative;
        // Set through the property so UpdateInterval changes as well.
        Interval = interval;
        _maxRatio = maxRatio;
    }

    public override Buff DeepClone()
    {
        // Builds a new instance, while the overload below refills one passed in.
        return new BasisManaRecoverBuff(Id, Duration, DescId, FxId, Flag, _value, _isRelative, _interval, _maxRatio);
    }

    public override void DeepClone(Buff buff)
    {
        BasisManaRecoverBuff buf = buff as BasisManaRecoverBuff;
        buf.Init(Id, Duration, DescId, FxId, Flag, _value, _isRelative, _interval, _maxRatio);
    }

    protected override void OnTick(float delta)
    {
        ActorBasicState actor = _target.Actor;
        // A dead actor gains no mana.
        if (!actor.IsAlive)
        {
            return;
        }

        // Levels past the array's end use its last entry; Level must be at least 1.
        float value = _value[Mathf.Min(Level, _value.Length) - 1];
        float amount = _isRelative ? actor.MaxMana * value : value;
        // Example: MaxMana 100, maxRatio 0.8 and Mana 70 leave room 10, so an amount of 15 is cut
        // to 10; at Mana 80 or above nothing is added.
        float room = actor.MaxMana * _maxRatio - actor.Mana;
        if (room <= 0)
        {
            return;
        }
        actor.ModifyMana(Mathf.Min(amount, room));
    }

    public override string GetDesc(int level)
    {
        // Levels past the array's end show 0 rather than the last entry; {0} is the value, {1} the
        // interval and {2} the level's duration.
        float value = level <= _value.Length ? _value[level - 1] : 0;
        return string.Format(LanUtil.GetLanStr(DescId), value, _interval, GetDuration(level));
    }
}
