/// <summary>
/// App-wide values that the update drivers set at startup and the rest of the game reads.
/// </summary>
public static class AppConst
{
    public static bool IsDisableUpdate;
    public static bool allResourceUpdateSuccessed;
    public static bool isMini;
    public static string Channel;
    public static string Country;
    public static string[] ResourceUrl;
    public static string GameVersionUrl;
    public static int LocalAppVersion;
    /// <summary>
    /// The version the version server last reported; null until then.
    /// </summary>
    public static GameVersion ServerGameVersionCache;
}
