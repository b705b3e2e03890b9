using System.Collections.Generic;

/// <summary>
/// Remaining health of one explore fighter or boss, as the server keeps it between fights.
/// </summary>
public class CharcaterLeftHpBean
{
    public int CharacterId { get; set; }
    public int Stage { get; set; }
    public int GrowthLevel { get; set; }
    public int LeftHp { get; set; }
    public int MaxHp { get; set; }
    public int FightPower { get; set; }
    public List<FightSkillInfo> PassiveSkills { get; set; }

    public List<FightSkillInfo> GetPassiveSkills()
    {
        return PassiveSkills;
    }
}
