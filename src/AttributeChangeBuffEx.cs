/// <summary>
/// Stacking change of an attribute of the target, by an amount or by a fraction of its current
/// value.
/// </summary>
public class AttributeChangeBuffEx : OverlayValueBuff
{
    /// <summary>
    /// Only Atk is declared; AddDelta changes Atk whatever this is set to.
    /// </summary>
    public enum Type
    {
        Atk,
    }

    private Type _attributeType;
    /// <summary>
    /// Relative makes each value a fraction of the target's current Atk; any other change type uses
    /// it as a flat amount.
    /// </summary>
    private ValueChangeType _changeType;

    public AttributeChangeBuffEx()
    {
    }

    public AttributeChangeBuffEx(int id, float[] duration, int descId, int fxId, int flag, BuffValue[] values, Type attributeType, ValueChangeType changeType)
        : base(id, duration, descId, fxId, flag, values)
    {
        _attributeType = attributeType;
        _changeType = changeType;
    }

    /// <summary>
    /// Refills an existing instance; DeepClone copies this buff's settings into another through it.
    /// </summary>
    public void Init(int id, float[] duration, int descId, int fxId, int flag, BuffValue[] values, Type attributeType, ValueChangeType changeType)
    {
        Init(id, duration, descId, fxId, flag, values);
        _attributeType = attributeType;
        _changeType = changeType;
    }

    public override void DeepClone(Buff buff)
    {
        // Expects an AttributeChangeBuffEx; another type makes the cast null and Init throw.
        AttributeChangeBuffEx buf = buff as AttributeChangeBuffEx;
        buf.Init(Id, Duration, DescId, FxId, Flag, Values, _attributeType, _changeType);
    }

    protected override float ToDelta(float value)
    {
        if (_changeType == ValueChangeType.Relative)
        {
            // Example: Atk 500 with value 0.2 yields a delta of 100.
            return _target.Atk * value;
        }
        return value;
    }

    protected override void AddDelta(float delta)
    {
        _target.Atk += delta;
    }
}
