/// <summary>
/// Plain holder of a skill id and its Enhance value.
/// </summary>
public class SkillInfo
{
    public int SkillId { get; set; }
    public int Enhance { get; set; }
}
