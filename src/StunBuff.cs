/// <summary>
/// 眩晕: holds the target in the Stun state while it lasts.
/// </summary>
public class StunBuff : SpecialStateBuff
{
    public StunBuff()
    {
    }

    public StunBuff(int id, float[] duration, int descId, int fxId, int flag)
        : base(id, duration, descId, fxId, flag)
    {
    }

    protected override ActorSpecialState.State State
    {
        get { return ActorSpecialState.State.Stun; }
    }
}
