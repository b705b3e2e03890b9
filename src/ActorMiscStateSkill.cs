/// <summary>
/// <see cref="PassiveSkill"/>
/// 杂项状态触发：the actor falling into the misc state (its defence broken) adds the buffs.
/// </summary>
public class ActorMiscStateSkill : PassiveSkill
{
    private ActorMiscState _miscState;

    public ActorMiscStateSkill() {}

    public ActorMiscStateSkill(int id, bool isAwaysAdd, AffectTarget targetType, int descId, int nameId, BuffConfig[][] buffList, float delay,
        ActorMiscState miscState, ActiveType enableType)
        : base(id, isAwaysAdd, targetType, descId, nameId, buffList, delay, enableType)
    {
        _miscState = miscState;
    }

    public override PassiveSkill DeepClone()
    {
        // A shallow copy is enough, since the one field added here is an enum.
        return (PassiveSkill)MemberwiseClone();
    }

    protected override void OnEnable()
    {
        // IsDefenceBroken raises this event only when the flag actually flips, and passes the new
        // value.
        _basic.OnDefenceBrokenEvent += OnDefenceBroken;
    }

    protected override void OnDisable()
    {
        _basic.OnDefenceBrokenEvent -= OnDefenceBroken;
    }

    private void OnDefenceBroken(bool isBroken)
    {
        // Only the breaking edge counts: a true event with DefendBroken configured adds the buffs.
        // Restoring the defence (false) leaves them in place, since this skill never calls
        // RemoveBuff.
        if (_miscState == ActorMiscState.DefendBroken && isBroken)
        {
            AddBuff();
        }
    }

    public override string GetDesc(int level)
    {
        return string.Format(LanUtil.GetLanStr(DescId), GetBuffDesc(level));
    }
}
