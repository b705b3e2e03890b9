/// <summary>
/// Stacking change of the target's skill mana cost ratio.
/// </summary>
public class MpCostRatioBuff : OverlayValueBuff
{
    public MpCostRatioBuff()
    {
    }

    public MpCostRatioBuff(int id, float[] duration, int descId, int fxId, int flag, BuffValue[] value)
        : base(id, duration, descId, fxId, flag, value)
    {
    }

    protected override void AddDelta(float delta)
    {
        _target.Attributes.mpCostRatio += delta;
    }
}
