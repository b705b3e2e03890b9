/// <summary>
/// Extra state of a character in play. Only None is defined.
/// </summary>
public enum CharacterExtraState
{
    None,
}
