/// <summary>
/// Soul press: the attributes it adds to every character.
/// </summary>
public class SoulPressMgr : GameSystem
{
    private CharacterAttributesMin _attributes = new CharacterAttributesMin();
    private int _curStage;
    private int _showStage;

    public event Callback<bool, SoulPressChangeType> AttributesChangedEvent;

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

    public CharacterAttributesMin Attributes
    {
        get
        {
            return _attributes;
        }
    }
}
