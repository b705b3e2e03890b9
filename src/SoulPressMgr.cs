/// <summary>
/// Soul press: the attributes it adds to every character.
/// </summary>
public class SoulPressMgr : GameSystem
{
    private CharacterAttributesMin _attributes = new CharacterAttributesMin();

    public event Callback<bool, SoulPressChangeType> AttributesChangedEvent;

    public CharacterAttributesMin Attributes
    {
        get
        {
            return _attributes;
        }
    }
}
