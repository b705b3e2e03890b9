/// <summary>
/// Stacking raise of the healing the target receives, as a fraction.
/// </summary>
public class HpRecoverEnhancementBuff : OverlayValueBuff
{
    public HpRecoverEnhancementBuff()
    {
    }

    public HpRecoverEnhancementBuff(int id, float[] duration, int descId, int fxId, int flag, BuffValue[] value)
        : base(id, duration, descId, fxId, flag, value)
    {
    }

    protected override void AddDelta(float delta)
    {
        _target.Attributes.hpRecoverEnhancement += delta;
    }
}
