/// <summary>
/// Stacking raise of the damage the target deals, as a fraction.
/// </summary>
public class FinalDamagePctBuff : OverlayValueBuff
{
    public FinalDamagePctBuff()
    {
    }

    public FinalDamagePctBuff(int id, float[] duration, int descId, int fxId, int flag, BuffValue[] value)
        : base(id, duration, descId, fxId, flag, value)
    {
    }

    protected override void AddDelta(float delta)
    {
        _target.Attributes.finalDamagePct += delta;
    }
}
