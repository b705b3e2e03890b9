/// <summary>
/// 一方在战斗中的全局技能加成, in ten-thousandths.
/// </summary>
public class GlobalBattleAttributeInfo
{
    /// <summary>
    /// A value of 1500 here reads as 15 percent on the ten-thousandths scale.
    /// </summary>
    public int SkillCDPct { get; set; }
    public int Skill1DamagePct { get; set; }
    public int Skill2DamagePct { get; set; }
    public int Skill3DamagePct { get; set; }
}
