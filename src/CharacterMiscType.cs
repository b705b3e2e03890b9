/// <summary>
/// Two values: None, the default 0, and Hurt.
/// </summary>
public enum CharacterMiscType
{
    None,
    Hurt,
}
