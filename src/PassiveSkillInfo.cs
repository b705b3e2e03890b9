/// <summary>
/// Passive skill data; its only field is a character id.
/// </summary>
public class PassiveSkillInfo
{
    public int characterId;
}
