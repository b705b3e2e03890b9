/// <summary>
/// Soul press: the attributes it adds to every character, and the stage whose aura the player
/// shows (0: none).
/// </summary>
public class SoulPressMgr : GameSystem
{
    private CharacterAttributesMin _attributes = new CharacterAttributesMin();
    private int _effectStage;

    public event Callback<bool, SoulPressChangeType> AttributesChangedEvent;

    public int EffectStage
    {
        get
        {
            return _effectStage;
        }
    }

    /// <summary>
    /// The soul-press config of a stage has the stage as its id.
    /// </summary>
    public static int GetSoulPressId(int stage)
    {
        return stage;
    }

    public static SoulSuppressConfig GetSoulSuppressConfig(int id)
    {
        return Singleton<ConfigManager>.Instance.SoulPressConfig.GetConfigById(id);
    }

    public CharacterAttributesMin Attributes
    {
        get
        {
            return _attributes;
        }
    }
}
