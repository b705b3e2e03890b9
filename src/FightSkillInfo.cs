/// <summary>
/// A skill id paired with its level, as two plain settable properties.
/// </summary>
public class FightSkillInfo
{
    public int SkillId { get; set; }
    public int SkillLevel { get; set; }
}
