/// <summary>
/// Raises the target's mana recovery speed by a per-level amount.
/// </summary>
public class ManaRecoverSpeedBuff : LevelValueBuff
{
    public ManaRecoverSpeedBuff()
    {
    }

    public ManaRecoverSpeedBuff(int id, float[] duration, int descId, int fxId, int flag, float[] value)
        : base(id, duration, descId, fxId, flag, value)
    {
    }

    protected override void AddDelta(float delta)
    {
        _target.Attributes.mpRecoverSpeed += delta;
    }
}
