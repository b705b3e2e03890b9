/// <summary>
/// A three-part app version: major.minor.build.
/// </summary>
public class GameVersion1
{
    private int _major;
    private int _minor;
    private int _build;

    public GameVersion1(int major, int minor, int build)
    {
        _major = major;
        _minor = minor;
        _build = build;
    }

    public int Build
    {
        get { return _build; }
    }
}
