/// <summary>
/// <see cref="PassiveSkill"/>
/// 前一基础状态触发：leaving the base state adds the buffs.
/// </summary>
public class ActorPreBaseStateSkill : PassiveSkill
{
    private ActorBaseState _baseState;

    public ActorPreBaseStateSkill() {}

    public ActorPreBaseStateSkill(int id, bool isAwaysAdd, AffectTarget targetType, int descId, int nameId, BuffConfig[][] buffList, float delay,
        ActorBaseState baseState, ActiveType enableType)
        : base(id, isAwaysAdd, targetType, descId, nameId, buffList, delay, enableType)
    {
        _baseState = baseState;
    }

    public override PassiveSkill DeepClone()
    {
        // A shallow copy is enough for the single enum field this class adds.
        return (PassiveSkill)MemberwiseClone();
    }

    protected override void OnEnable()
    {
        // This is the same event ActorBaseStateSkill uses, raised only when BaseState actually
        // changes, so preState never equals curState.
        _basic.OnBaseStateChangedEvent += OnBaseStateChanged;
    }

    protected override void OnDisable()
    {
        _basic.OnBaseStateChangedEvent -= OnBaseStateChanged;
    }

    private void OnBaseStateChanged(ActorBaseState preState, ActorBaseState curState)
    {
        // Only the state being left is tested. With Dash configured, Dash to Idle and Dash to
        // Attack both add the buffs, while entering Dash does nothing, and nothing here removes
        // them.
        if (preState == _baseState)
        {
            AddBuff();
        }
    }

    public override string GetDesc(int level)
    {
        return string.Format(LanUtil.GetLanStr(DescId), GetBuffDesc(level));
    }
}
