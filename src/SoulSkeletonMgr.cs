/// <summary>
/// 灵骸: the player's soul skeleton stage and the attributes it gives every character.
/// </summary>
public class SoulSkeletonMgr : GameSystem
{
    private int _curStage;
    private CharacterAttributesMin _attributes = new CharacterAttributesMin();

    public event Callback AttributesChangedEvent;

    public int CurStage
    {
        get { return _curStage; }
    }

    public CharacterAttributesMin Attributes
    {
        get { return _attributes; }
    }

    public override void OnLogin(bool isInit)
    {
        if (!isInit)
        {
            return;
        }
        _curStage = 0;
        _attributes.Clear();
    }

    /// <summary>
    /// Skills of the skeleton form are the ones in the skeleton skill table.
    /// </summary>
    public static bool IsSkeletonSkill(int skillId)
    {
        return ConfigManager.Instance.SkeletonSkillsConfig.FindConfigById(skillId) != null;
    }
}
