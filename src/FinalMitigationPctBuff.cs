/// <summary>
/// Stacking cut of the damage the target takes, as a fraction.
/// </summary>
public class FinalMitigationPctBuff : OverlayValueBuff
{
    public FinalMitigationPctBuff()
    {
    }

    public FinalMitigationPctBuff(int id, float[] duration, int descId, int fxId, int flag, BuffValue[] value)
        : base(id, duration, descId, fxId, flag, value)
    {
    }

    protected override void AddDelta(float delta)
    {
        _target.Attributes.finalMitigationPct += delta;
    }
}
