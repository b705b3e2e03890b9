/// <summary>
/// The actions a main-scene actor is commanded to do.
/// </summary>
public enum PlayerCommandType
{
    Run,
}
