/*
 * Level skill that adds the buffs for its current level when it is enabled and removes them when
 * it is disabled. If a delay is configured, the buffs are added once that delay has passed.
 */
using UnityEngine;
/// <summary>
/// 关卡增益的附加持续技能实现类
/// </summary>
public class AutomaticSceneSkill : SceneSkill
{
    public AutomaticSceneSkill() { }

    public AutomaticSceneSkill(int id, bool isAwaysAdd, SceneAffectTarget targetType, int descId, BuffConfig[][] buffList,
        float delay) : base(id, isAwaysAdd, targetType, descId, buffList, delay)
    {
    }

    /// <summary>
    /// DeepClone copies only the configuration. The clone shares the same BuffList array and starts
    /// disabled at level 1.
    /// </summary>
    protected AutomaticSceneSkill(AutomaticSceneSkill source)
        : base(source.Id, source.IsAwaysAdd, source.TargetType, source.DescId, source.BuffList, source.Delay)
    { }

    public override SceneSkill DeepClone()
    {
        return new AutomaticSceneSkill(this);
    }

    protected override void OnEnable()
    {
        AddBuff();
    }

    protected override void OnDisable()
    {
        RemoveBuff();
    }

    public override string GetDesc(int level)
    {
        return string.Format(LanUtil.GetLanStr(DescId), GetBuffDesc(level));
    }
}
