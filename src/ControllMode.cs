/// <summary>
/// Who drives an actor: the player's gestures, or the game's own commands.
/// </summary>
public enum ControllMode
{
    Gesture,
    Manual,
}
