using UnityEngine;

/// <summary>
/// Base of the buffs that change one value of the target by a per-level amount while they last.
/// The change made on enable is taken back exactly on disable.
/// </summary>
public abstract class LevelValueBuff : Buff
{
    private float[] _value;
    private float _appliedDelta;

    public LevelValueBuff()
    {
    }

    public LevelValueBuff(int id, float[] duration, int descId, int fxId, int flag, float[] value)
        : base(id, duration, descId, fxId, flag)
    {
        _value = value;
    }

    public float[] Value
    {
        get { return _value; }
        set { _value = value; }
    }

    public void Init(int id, float[] duration, int descId, int fxId, int flag, float[] value)
    {
        Init(id, duration, descId, fxId, flag);
        _value = value;
    }

    /// <summary>
    /// Shares the value array with the template, as the other buffs do.
    /// </summary>
    public override Buff DeepClone()
    {
        return (Buff)MemberwiseClone();
    }

    public override void DeepClone(Buff buff)
    {
        LevelValueBuff buf = buff as LevelValueBuff;
        buf.Init(Id, Duration, DescId, FxId, Flag, _value);
    }

    protected override void OnEnable()
    {
        // Level is 1-based; a level past the table changes nothing.
        if (Level > _value.Length)
        {
            if (Global.DEBUG) Debug.LogWarning(string.Format("{0} {1}, Invalid level {2}", GetType().Name, Id, Level));
            return;
        }

        _appliedDelta = ToDelta(_value[Level - 1]);
        AddDelta(_appliedDelta);
    }

    protected override void OnDisable()
    {
        AddDelta(-_appliedDelta);
        _appliedDelta = 0;
    }

    protected override void OnReset()
    {
        OnDisable();
        OnEnable();
    }

    /// <summary>
    /// The change the configured value makes on the target; the value itself unless overridden.
    /// </summary>
    protected virtual float ToDelta(float value)
    {
        return value;
    }

    protected abstract void AddDelta(float delta);

    public override string GetDesc(int level)
    {
        float duration = GetDuration(level);
        return string.Format(LanUtil.GetLanStr(DescId), _value.Length >= level ? Mathf.Abs(_value[level - 1]) : 0, duration);
    }
}
