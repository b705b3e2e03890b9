/// <summary>
/// Stacking raise of the target's critical damage, as a fraction.
/// </summary>
public class CritDamagePctBuff : OverlayValueBuff
{
    public CritDamagePctBuff()
    {
    }

    public CritDamagePctBuff(int id, float[] duration, int descId, int fxId, int flag, BuffValue[] value)
        : base(id, duration, descId, fxId, flag, value)
    {
    }

    protected override void AddDelta(float delta)
    {
        _target.Attributes.critDamagePct += delta;
    }
}
