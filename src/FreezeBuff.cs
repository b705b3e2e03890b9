/// <summary>
/// 冰冻: holds the target in the Freeze state while it lasts.
/// </summary>
public class FreezeBuff : SpecialStateBuff
{
    public FreezeBuff()
    {
    }

    public FreezeBuff(int id, float[] duration, int descId, int fxId, int flag)
        : base(id, duration, descId, fxId, flag)
    {
    }

    protected override ActorSpecialState.State State
    {
        get { return ActorSpecialState.State.Freeze; }
    }
}
