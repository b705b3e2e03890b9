/// <summary>
/// The kind of an actor buff, for finding one buff of a kind on an actor.
/// </summary>
public enum BuffType
{
    None = 0,
    FadeToBlackBuff = 1,
}
