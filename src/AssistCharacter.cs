/// <summary>
/// A character a battle system lends to the player's line-up.
/// </summary>
public class AssistCharacter
{
    private int _characterId;
    private int _stage;

    public AssistCharacter(int characterId, int stage)
    {
        _characterId = characterId;
        _stage = stage;
    }

    public int CharacterId
    {
        get { return _characterId; }
    }

    public int GetStage()
    {
        return _stage;
    }
}
