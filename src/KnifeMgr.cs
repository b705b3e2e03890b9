/// <summary>
/// Knives: the attributes they add to every character.
/// </summary>
public class KnifeMgr : GameSystem
{
    private CharacterAttributesMin _attributes = new CharacterAttributesMin();

    public event Callback AttributesChangedEvent;

    public static KnifeSkinConfig GetKnifeSkinConfig(int skinId)
    {
        return Singleton<ConfigManager>.Instance.KnifeSkinConfig.GetConfigById(skinId);
    }

    public CharacterAttributesMin Attributes
    {
        get
        {
            return _attributes;
        }
    }
}
