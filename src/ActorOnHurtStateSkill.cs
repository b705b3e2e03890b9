/// <summary>
/// <see cref="PassiveSkill"/>
/// 受击状态触发：the actor reacting to a hit in the given way (e.g. floating) adds the buffs.
/// </summary>
public class ActorOnHurtStateSkill : PassiveSkill
{
    private ActorOnHurtState _onHurtState;

    public ActorOnHurtStateSkill() {}

    public ActorOnHurtStateSkill(int id, bool isAwaysAdd, AffectTarget targetType, int descId, int nameId, BuffConfig[][] buffList, float delay,
        ActorOnHurtState onHurtState, ActiveType enableType)
        : base(id, isAwaysAdd, targetType, descId, nameId, buffList, delay, enableType)
    {
        _onHurtState = onHurtState;
    }

    public override PassiveSkill DeepClone()
    {
        return (PassiveSkill)MemberwiseClone();
    }

    protected override void OnEnable()
    {
        // Hooks the hurt-state event on _basic, which must be set by now; OnDisable removes the
        // same handler, so a disabled skill stops adding buffs.
        _basic.OnHurtStateChangedEvent += OnHurtStateChanged;
    }

    protected override void OnDisable()
    {
        _basic.OnHurtStateChangedEvent -= OnHurtStateChanged;
    }

    private void OnHurtStateChanged(ActorOnHurtState state)
    {
        // Each report of the matching state adds the buffs again, so two Floating reports in a row
        // call AddBuff twice. A None report or any other state leaves the buffs alone, as nothing
        // here removes them.
        if (state == _onHurtState)
        {
            AddBuff();
        }
    }

    public override string GetDesc(int level)
    {
        return string.Format(LanUtil.GetLanStr(DescId), GetBuffDesc(level));
    }
}
