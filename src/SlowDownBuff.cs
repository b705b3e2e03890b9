/*
 * Scales the target's speed by a per-level factor: values above 1 go to the proxy's speed-up
 * setter and values below 1 to its slow-down setter. Disabling writes 1.0 back to whichever setter
 * was used. A refresh runs disable and then enable, so the new level's factor replaces the old
 * one.
 */
using UnityEngine;

public class SlowDownBuff : Buff //攻击减慢
{
    private float[] _value;         // 减速值
    /// <summary>
    /// 1.0 means nothing is applied; OnDisable compares against 1 to choose which setter to reset.
    /// </summary>
    private float _curValue = 1.0f;

    // 构造函数
    public SlowDownBuff()
    {
    }
    public SlowDownBuff(int id, float[] duration, int descId, int fxId, int flag, float[] value)
        : base(id, duration, descId, fxId, flag)
    {
        _value = value;
    }

    public void Init(int id, float[] duration, int descId, int fxId, int flag, float[] value)
    {
        Init(id, duration, descId, fxId, flag);
        _value = value;
    }

    // 成员属性
    public float[] Value
    {
        get { return _value; }
        set { _value = value; }
    }

    public override Buff DeepClone()
    {
        return new SlowDownBuff(Id, Duration, DescId, FxId, Flag, _value);
    }

    public override void DeepClone(Buff buff)
    {
        SlowDownBuff buf = buff as SlowDownBuff;
        buf.Init(Id, Duration, DescId, FxId, Flag, _value);
    }

    protected override void OnReset()
    {
        this.OnDisable();
        this.OnEnable();
    }

    protected override void OnEnable()
    {
        // An out-of-range level returns without changing _curValue, so a later OnDisable resets
        // through the setter chosen by the previous value.
        if (this.Level > _value.Length)
        {
            if (Global.DEBUG) Debug.LogWarning(string.Format("SlowDownBuff {0}, Invalid level {1}", Id, Level));
            return;
        }

        float curValue = _value[Level - 1];
        // A factor of exactly 1 is rejected, because it would change nothing and would fit neither
        // setter.
        if (curValue == 1)
        {
            if (Global.DEBUG) Debug.LogWarning(string.Format("SlowDownBuff {0},Invalid Value 1", Id));
            return;
        }

        _curValue = curValue;

        ActorStateProxy proxy = _target.Actor.ActorStateProxy;

        // For example, 1.2 speeds the target up and 0.8 slows it down.
        if (_curValue > 1)
        {
            proxy.SetSpeedUp(_curValue);
        }
        else
        {
            proxy.SetSlowDown(_curValue);
        }
    }

    protected override void OnDisable()
    {
        ActorStateProxy proxy = _target.Actor.ActorStateProxy;

        if (_curValue > 1)
        {
            proxy.SetSpeedUp(1.0f);
        }
        else
        {
            proxy.SetSlowDown(1.0f);
        }

        _curValue = 1.0f;
    }

    public override string GetDesc(int level)
    {
        float duration = GetDuration(level);

        // Shows the size of the change as |1 - value|: both 0.8 and 1.2 give about 0.2. A level
        // beyond the array shows 0.
        return string.Format(LanUtil.GetLanStr(DescId), Value.Length >= level ? Mathf.Abs(1 - Value[level - 1]) : 0, duration);
    }
}
