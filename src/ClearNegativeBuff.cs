/*
 * Runs a buff that alternates between an active phase and a waiting phase. On entering the active
 * phase it clears the target's negative buffs and sets the actor state proxy's negative-buff flag
 * to true; when the active phase runs out it sets the flag to false and starts the wait. OnInit
 * picks the values for the current level, OnEnable and OnReset start an active phase only when no
 * wait is running, OnTick moves between the phases, and OnDisable sets the flag to false.
 */
using UnityEngine;

public class ClearNegativeBuff : Buff //清除负面效果
{
    public struct NegativeTime
    {
        public float interval; // 此负面效果的周期
        public float duration; // 此负面效果的持续时间
    }

    /// <summary>
    /// Values for each level, indexed by Level - 1, so Level is expected to be at least 1.
    /// </summary>
    private NegativeTime[] _values; // 值
    private NegativeTime _buffValue; // 当前使用的负面状态的数值
    /// <summary>
    /// A timer counts down only while it is positive, so a timer at zero or below marks a phase
    /// that is not running.
    /// </summary>
    private float _intervalLeft;
    private float _durationLeft;

    // 构造函数
    public ClearNegativeBuff()
    {
    }
    public ClearNegativeBuff(int id, float[] duration, int descId, int fxId, int flag, NegativeTime[] values)
        : base(id, duration, descId, fxId, flag)
    {
        _values = values;
    }

    // 成员属性
    public NegativeTime[] Values
    {
        get { return _values; }
        set { _values = value; }
    }

    public override Buff DeepClone()
    {
        return new ClearNegativeBuff(Id, Duration, DescId, FxId, Flag, _values);
    }

    public override void DeepClone(Buff buff)
    {
        ClearNegativeBuff buf = buff as ClearNegativeBuff;
        buf.Init(Id, Duration, DescId, FxId, Flag, _values);
    }

    public void Init(int id, float[] duration, int descId, int fxId, int flag, NegativeTime[] values)
    {
        Init(id, duration, descId, fxId, flag);
        _values = values;
    }

    protected override void OnInit()
    {
        if (this.Level > _values.Length)
        {
            if (Global.DEBUG) Debug.LogWarning(string.Format("ClearNegativeBuff {0}, No _value for level {1}", Id, Level));
            // Zeroed values leave both timers at 0; OnEnable then enables with a duration of 0,
            // and OnTick never disables, so the effect lasts until OnDisable.
            _buffValue = new NegativeTime();
        }
        else
        {
            _buffValue = _values[Level - 1];
        }

        _intervalLeft = _buffValue.interval;
        _durationLeft = _buffValue.duration;
    }

    protected override void OnEnable()
    {
        // OnInit sets the wait to the interval, so with interval 3 and duration 2 nothing happens
        // here; after 3 s OnTick enables for 2 s, then waits 3 s again.
        if (_intervalLeft == 0)
        {
            // 刷新Buff的时候，可能时间积累值还在发挥作用
            _durationLeft = _buffValue.duration;
            EnableNegativeBuff();
        }
    }

    /// <summary>
    /// A refresh restarts the active phase only when no wait is counting down.
    /// </summary>
    protected override void OnReset()
    {
        if (_intervalLeft == 0)
        {
            // 刷新Buff的时候，可能时间积累值还在发挥作用
            _durationLeft = _buffValue.duration;
            EnableNegativeBuff();
        }
    }

    protected override void OnDisable()
    {
        DisableNegativeBuff();
    }

    /// <summary>
    /// Phases swap once a timer reaches zero; overshoot is not carried over, so each phase
    /// lasts at least its set time.
    /// </summary>
    protected override void OnTick(float delta)
    {
        // Both checks run in the same tick, so the tick that ends the wait also takes its delta
        // off the new active phase. _intervalLeft keeps its negative remainder until the active
        // phase ends.
        if (_intervalLeft > 0)
        {
            _intervalLeft -= delta;
            if (_intervalLeft <= 0)
            {
                _durationLeft = _buffValue.duration;
                EnableNegativeBuff();
            }
        }

        if (_durationLeft > 0)
        {
            _durationLeft -= delta;
            if (_durationLeft <= 0)
            {
                _intervalLeft = _buffValue.interval;
                DisableNegativeBuff();
            }
        }
    }

    private void EnableNegativeBuff()
    {
        // Existing negative buffs are cleared before the flag is set.
        _target.ClearBuff(BuffFlag.Negative);
        _target.Actor.ActorStateProxy.SetNegativeBuffEnable(true);
    }

    private void DisableNegativeBuff()
    {
        _target.Actor.ActorStateProxy.SetNegativeBuffEnable(false);
    }

    public override bool IsOverlapped
    {
        get { return false; }
    }

    public override string GetDesc(int level)
    {
        // Levels above the array are clamped to the last entry; only the duration is formatted
        // into the text.
        if (level > _values.Length) level = _values.Length;
        NegativeTime negValue = _values[level - 1];

        return string.Format(LanUtil.GetLanStr(DescId), negValue.duration);
    }
}
