/// <summary>
/// Raises the target's tenacity by a per-level amount.
/// </summary>
public class TenacityBuff : LevelValueBuff
{
    public TenacityBuff()
    {
    }

    public TenacityBuff(int id, float[] duration, int descId, int fxId, int flag, float[] value)
        : base(id, duration, descId, fxId, flag, value)
    {
    }

    protected override void AddDelta(float delta)
    {
        _target.Attributes.tenacity += delta;
    }
}
