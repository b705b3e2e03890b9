/// <summary>
/// Soul press: the attributes it adds to every character, and the stage whose aura the player
/// shows (0: none).
/// </summary>
public class SoulPressMgr : GameSystem
{
    private CharacterAttributesMin _attributes = new CharacterAttributesMin();
    private int _effectStage;
    private int _curStage;
    private int _showStage;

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

    /// <summary>The stage the player has reached; 0 before any.</summary>
    public int CurStage
    {
        get { return _curStage; }
    }

    /// <summary>The stage whose look the previews show.</summary>
    public int ShowStage
    {
        get { return _showStage; }
        set { _showStage = value; }
    }

    /// <summary>The character skin of a stage: each stage wears its own, stage 0 the base one.</summary>
    public static int GetSkinId(int stage)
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
