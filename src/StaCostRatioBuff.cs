/// <summary>
/// Changes the target's stamina cost ratio by a per-level amount; negative values make dash and defence cheaper.
/// </summary>
public class StaCostRatioBuff : LevelValueBuff
{
    public StaCostRatioBuff()
    {
    }

    public StaCostRatioBuff(int id, float[] duration, int descId, int fxId, int flag, float[] value)
        : base(id, duration, descId, fxId, flag, value)
    {
    }

    protected override void AddDelta(float delta)
    {
        _target.Attributes.spCostRatio += delta;
    }
}
