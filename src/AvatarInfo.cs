/// <summary>
/// A character shown on a result screen.
/// </summary>
public class AvatarInfo
{
    public int characterId;
    public int characterStage;
}
