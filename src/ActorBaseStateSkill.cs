/// <summary>
/// <see cref="PassiveSkill"/>
/// 基础状态触发：entering the base state adds the buffs; with isRemoveOnExit, leaving it removes
/// them.
/// </summary>
public class ActorBaseStateSkill : PassiveSkill
{
    private ActorBaseState _baseState;
    private bool _isRemoveOnExit;

    public ActorBaseStateSkill() {}

    public ActorBaseStateSkill(int id, bool isAwaysAdd, AffectTarget targetType, int descId, int nameId, BuffConfig[][] buffList, float delay,
        ActorBaseState baseState, bool isRemoveOnExit, ActiveType enableType)
        : base(id, isAwaysAdd, targetType, descId, nameId, buffList, delay, enableType)
    {
        _baseState = baseState;
        _isRemoveOnExit = isRemoveOnExit;
    }

    public override PassiveSkill DeepClone()
    {
        // A shallow copy is enough for the two fields added here, since both are value types.
        return (PassiveSkill)MemberwiseClone();
    }

    protected override void OnEnable()
    {
        // _basic must already be set when this runs, and OnDisable removes the same handler.
        _basic.OnBaseStateChangedEvent += OnBaseStateChanged;
    }

    protected override void OnDisable()
    {
        _basic.OnBaseStateChangedEvent -= OnBaseStateChanged;
    }

    private void OnBaseStateChanged(ActorBaseState preState, ActorBaseState curState)
    {
        // The event fires only when the state really changes, so preState and curState differ and
        // at most one branch can match. With Defend as _baseState, Idle to Defend adds the buffs,
        // and Defend to Attack removes them only when _isRemoveOnExit is set.
        if (curState == _baseState)
        {
            AddBuff();
        }
        else if (preState == _baseState && _isRemoveOnExit)
        {
            RemoveBuff();
        }
    }

    public override string GetDesc(int level)
    {
        return string.Format(LanUtil.GetLanStr(DescId), GetBuffDesc(level));
    }
}
