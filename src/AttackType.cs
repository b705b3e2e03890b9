/// <summary>
/// Names the kinds of attack; Skill is its only member.
/// </summary>
public enum AttackType
{
    Skill,
}
