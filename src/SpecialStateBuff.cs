/// <summary>
/// Base of the control buffs: the target stays in a special state (and so cannot act) while the
/// buff lasts.
/// </summary>
public abstract class SpecialStateBuff : Buff
{
    public SpecialStateBuff()
    {
    }

    public SpecialStateBuff(int id, float[] duration, int descId, int fxId, int flag)
        : base(id, duration, descId, fxId, flag)
    {
    }

    protected abstract ActorSpecialState.State State { get; }

    public override Buff DeepClone()
    {
        return (Buff)MemberwiseClone();
    }

    public override void DeepClone(Buff buff)
    {
        buff.Init(Id, Duration, DescId, FxId, Flag);
    }

    protected override void OnEnable()
    {
        _target.Actor.SpecialState.Enter(State);
    }

    protected override void OnDisable()
    {
        _target.Actor.SpecialState.Exit(State);
    }

    public override string GetDesc(int level)
    {
        return string.Format(LanUtil.GetLanStr(DescId), GetDuration(level));
    }
}
