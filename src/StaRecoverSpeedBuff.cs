/// <summary>
/// Raises the target's stamina recovery speed by a per-level fraction.
/// </summary>
public class StaRecoverSpeedBuff : LevelValueBuff
{
    public StaRecoverSpeedBuff()
    {
    }

    public StaRecoverSpeedBuff(int id, float[] duration, int descId, int fxId, int flag, float[] value)
        : base(id, duration, descId, fxId, flag, value)
    {
    }

    protected override void AddDelta(float delta)
    {
        _target.Attributes.spRecoverSpeedPct += delta;
    }
}
