/// <summary>
/// Changes the target's attack or defence by a per-level amount, or by a per-level fraction of its
/// current value for the Pct types.
/// </summary>
public class AttributeChangeBuff : LevelValueBuff
{
    /// <summary>
    /// Atk and AtkPct change Atk; Def, DefPct and any other value change Def.
    /// </summary>
    public enum AttributeType
    {
        Atk,
        AtkPct,
        Def,
        DefPct,
    }

    private AttributeType _attributeType;

    public AttributeChangeBuff()
    {
    }

    public AttributeChangeBuff(int id, float[] duration, int descId, int fxId, int flag, float[] value, AttributeType attributeType)
        : base(id, duration, descId, fxId, flag, value)
    {
        _attributeType = attributeType;
    }

    public AttributeType Type
    {
        get { return _attributeType; }
        set { _attributeType = value; }
    }

    /// <summary>
    /// Refills an existing instance; DeepClone copies this buff's settings into another through it.
    /// </summary>
    public void Init(int id, float[] duration, int descId, int fxId, int flag, float[] value, AttributeType attributeType)
    {
        Init(id, duration, descId, fxId, flag, value);
        _attributeType = attributeType;
    }

    public override void DeepClone(Buff buff)
    {
        // The buff passed in must be an AttributeChangeBuff, or the cast yields null and Init
        // throws.
        AttributeChangeBuff buf = buff as AttributeChangeBuff;
        buf.Init(Id, Duration, DescId, FxId, Flag, Value, _attributeType);
    }

    /// <summary>
    /// Pct types scale the current attribute: Atk 200 with value 0.1 gives a delta of 20, taken
    /// from Atk at the time of the call; flat types pass the value through.
    /// </summary>
    protected override float ToDelta(float value)
    {
        if (_attributeType == AttributeType.AtkPct)
        {
            return _target.Atk * value;
        }
        if (_attributeType == AttributeType.DefPct)
        {
            return _target.Def * value;
        }
        return value;
    }

    /// <summary>
    /// A negative delta lowers the attribute.
    /// </summary>
    protected override void AddDelta(float delta)
    {
        if (_attributeType == AttributeType.Atk || _attributeType == AttributeType.AtkPct)
        {
            _target.Atk += delta;
        }
        else
        {
            _target.Def += delta;
        }
    }
}
