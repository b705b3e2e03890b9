/*
 * Keeps a stacking value buff on its target. OnInit counts one more stack, up to the cap of the
 * current level. OnEnable turns that level's row and the stack count into one delta and hands it
 * to the subclass's AddDelta. OnReset and OnDisable take back exactly the delta last applied.
 * _appliedDelta is the shared state that keeps the removal equal to the addition, so a subclass
 * only implements AddDelta and may reshape the value in ToDelta.
 */
using UnityEngine;

/// <summary>
/// Base of the stacking buffs that change one value of the target. Each refresh adds a stack up to
/// the level's cap; the value is baseValue + increment * (stacks - 1).
/// </summary>
public abstract class OverlayValueBuff : Buff
{
    private BuffValue[] _values;
    private int _overlayCount;
    /// <summary>
    /// The delta last passed to AddDelta, kept so that removal undoes the same amount even if the
    /// stack count or level has changed since.
    /// </summary>
    private float _appliedDelta;

    public OverlayValueBuff()
    {
    }

    public OverlayValueBuff(int id, float[] duration, int descId, int fxId, int flag, BuffValue[] values)
        : base(id, duration, descId, fxId, flag)
    {
        _values = values;
    }

    public BuffValue[] Values
    {
        get { return _values; }
        set { _values = value; }
    }

    public void Init(int id, float[] duration, int descId, int fxId, int flag, BuffValue[] values)
    {
        Init(id, duration, descId, fxId, flag);
        _values = values;
    }

    public override Buff DeepClone()
    {
        // MemberwiseClone also copies the stack count and the applied delta, and the clone shares
        // the same values array.
        return (Buff)MemberwiseClone();
    }

    public override void DeepClone(Buff buff)
    {
        OverlayValueBuff buf = buff as OverlayValueBuff;
        buf.Init(Id, Duration, DescId, FxId, Flag, _values);
    }

    protected override void OnInit()
    {
        if (_overlayCount < GetMaxOverlayCount(Level))
        {
            _overlayCount++;
        }
    }

    protected override void OnEnable()
    {
        // Level is 1-based, so level 3 reads _values[2]; a level past the table applies nothing.
        if (Level > _values.Length)
        {
            if (Global.DEBUG) Debug.LogWarning(string.Format("{0} {1}, Invalid level {2}", GetType().Name, Id, Level));
            return;
        }

        BuffValue value = _values[Level - 1];
        // With baseValue 10, increment 5 and 3 stacks the value is 10 + 5 * 2 = 20; a single stack
        // gives the base value alone.
        _appliedDelta = ToDelta(value.baseValue + value.increment * (_overlayCount - 1));
        AddDelta(_appliedDelta);
    }

    protected override void OnReset()
    {
        AddDelta(-_appliedDelta);
        _appliedDelta = 0;
        OnEnable();
    }

    protected override void OnDisable()
    {
        AddDelta(-_appliedDelta);
        _appliedDelta = 0;
        // Stacks start again from one on the next application.
        _overlayCount = 0;
    }

    protected virtual float ToDelta(float value)
    {
        return value;
    }

    protected abstract void AddDelta(float delta);

    public override string GetDesc(int level)
    {
        float baseValue = 0f;
        float increment = 0f;
        if (level <= _values.Length)
        {
            BuffValue value = _values[level - 1];
            baseValue = Mathf.Abs(value.baseValue);
            increment = Mathf.Abs(value.increment);
        }
        return string.Format(LanUtil.GetLanStr(DescId), baseValue, increment, GetDuration(level), GetMaxOverlayCount(level));
    }

    public override bool IsOverlapped
    {
        get { return true; }
    }

    public override int OverlayCount
    {
        get { return _overlayCount; }
    }

    public override int MaxOverlayCount
    {
        get { return GetMaxOverlayCount(Level); }
    }

    // Levels past the table use the last entry's cap.
    private int GetMaxOverlayCount(int level)
    {
        if (level > _values.Length)
        {
            level = _values.Length;
        }
        return _values[level - 1].maxOverlayCount;
    }
}
