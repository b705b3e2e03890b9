/// <summary>
/// 定身: holds the target in the Hold state while it lasts.
/// </summary>
public class HoldBuff : SpecialStateBuff
{
    public HoldBuff()
    {
    }

    public HoldBuff(int id, float[] duration, int descId, int fxId, int flag)
        : base(id, duration, descId, fxId, flag)
    {
    }

    protected override ActorSpecialState.State State
    {
        get { return ActorSpecialState.State.Hold; }
    }
}
