/// <summary>
/// A buff that acts on its target every interval, with one value per level: the part that
/// DOTBuff and HpBuff share.
/// </summary>
public abstract class IntervalBuff<T> : Buff
{
    protected T[] _values;
    protected ValueChangeType _changeType;
    protected float _interval;

    protected IntervalBuff()
    {
    }

    protected IntervalBuff(int id, float[] duration, int descId, int fxId, int flag, T[] values, ValueChangeType changeType, float interval)
        : base(id, duration, descId, fxId, flag)
    {
        _values = values;
        _changeType = changeType;
        _interval = interval;
        UpdateInterval = interval;
    }

    // The config's values, read from BuffConfig.
    public T[] Value
    {
        get { return _values; }
        set { _values = value; }
    }

    public ValueChangeType ChangeType
    {
        get { return _changeType; }
        set { _changeType = value; }
    }

    public float Interval
    {
        get { return _interval; }
        set { _interval = value; }
    }

    public void Init(int id, float[] duration, int descId, int fxId, int flag, T[] values, ValueChangeType changeType, float interval)
    {
        Init(id, duration, descId, fxId, flag);
        _values = values;
        _changeType = changeType;
        _interval = interval;
        UpdateInterval = interval;
    }

    public override void DeepClone(Buff buff)
    {
        IntervalBuff<T> buf = buff as IntervalBuff<T>;
        buf.Init(Id, Duration, DescId, FxId, Flag, _values, _changeType, _interval);
    }
}
