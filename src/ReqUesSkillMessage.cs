/// <summary>
/// Equips (UseState 1) or takes off a pet skill.
/// </summary>
public class ReqUesSkillMessage : Message
{
    public int UseState { get; set; }
    public int SkillLevel { get; set; }
    public int SkillId { get; set; }
}
