/// <summary>
/// The player's passive skills: tells the characters when one is added or removed.
/// </summary>
public class SkillMgr : GameSystem
{
    public event Callback<PassiveSkillInfo, PassiveSkillUpdateType> OnPassiveSkillChangedEvent;
}
