/// <summary>
/// Whether a passive skill update adds the skill or removes it.
/// </summary>
public enum PassiveSkillUpdateType
{
    Add,
    Remove,
}
