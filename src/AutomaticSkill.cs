/// <summary>
/// <see cref="PassiveSkill"/>
/// 自动技能：生效时加buff，失效时移除
/// </summary>
public class AutomaticSkill : PassiveSkill
{
    public AutomaticSkill() {}

    public AutomaticSkill(int id, bool isAwaysAdd, AffectTarget targetType, int descId, int nameId, BuffConfig[][] buffList, float delay, ActiveType enableType)
        : base(id, isAwaysAdd, targetType, descId, nameId, buffList, delay, enableType)
    {
    }

    public override PassiveSkill DeepClone()
    {
        // Shallow copy: reference fields are shared between the clone and this skill.
        return (PassiveSkill)MemberwiseClone();
    }

    protected override void OnEnable()
    {
        // Buffs go on as soon as the skill is enabled, with no condition, and come off when it is
        // disabled.
        AddBuff();
    }

    protected override void OnDisable()
    {
        RemoveBuff();
    }

    public override string GetDesc(int level)
    {
        // {0} in the localized DescId text takes the level's buff description.
        return string.Format(LanUtil.GetLanStr(DescId), GetBuffDesc(level));
    }
}
