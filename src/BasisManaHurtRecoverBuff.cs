/// <summary>
/// Raises the mana the target recovers when hurt by a per-level fraction.
/// </summary>
public class BasisManaHurtRecoverBuff : LevelValueBuff
{
    public BasisManaHurtRecoverBuff()
    {
    }

    public BasisManaHurtRecoverBuff(int id, float[] duration, int descId, int fxId, int flag, float[] value)
        : base(id, duration, descId, fxId, flag, value)
    {
    }

    /// <summary>
    /// The configured value is a fraction of the target's base amount.
    /// </summary>
    protected override float ToDelta(float value)
    {
        return _target.Attributes.mpHurtRecover * value;
    }

    protected override void AddDelta(float delta)
    {
        _target.Attributes.mpHurtRecover += delta;
    }
}
