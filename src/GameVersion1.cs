/// <summary>
/// A three-part app version: major.minor.build.
/// </summary>
public class GameVersion1
{
    private int _build;

    public GameVersion1(int major, int minor, int build)
    {
        _build = build;
    }

    public int Build
    {
        get { return _build; }
    }
}
