/// <summary>
/// Knives: the attributes they add to every character, and the knife the player shows (0: none).
/// </summary>
public class KnifeMgr : GameSystem
{
    /// <summary>
    /// Created along with the manager; the Attributes getter returns this same instance rather than
    /// a copy, so callers see any later changes made to it.
    /// </summary>
    private CharacterAttributesMin _attributes = new CharacterAttributesMin();
    private int _knifeId;

    public event Callback AttributesChangedEvent;
    public event Callback KnifeSkinOver;
    public event Callback KnifeSkinStagechangeEvent;
    public event Callback<KnifeChangeType> OnKnifeChangeEvent;

    public int KnifeId
    {
        get
        {
            return _knifeId;
        }
    }

    /// <summary>
    /// Static helpers, usable without a KnifeMgr instance; both read ConfigManager's tables through
    /// GetConfigById and return null for an unknown id, warning only in debug builds.
    /// </summary>
    public static KnifeSkinConfig GetKnifeSkinConfig(int id)
    {
        return Singleton<ConfigManager>.Instance.KnifeSkinConfig.GetConfigById(id);
    }

    public static KnifeConfig GetknifeConfig(int id)
    {
        return Singleton<ConfigManager>.Instance.KnifeConfig.GetConfigById(id);
    }

    public CharacterAttributesMin Attributes
    {
        get
        {
            return _attributes;
        }
    }
}
