using System.IO;

public static class FileUtil
{
    /// <summary>
    /// True for a file outside the game's package, i.e. an absolute path on disk such as an updated
    /// file under the persistent data path.
    /// </summary>
    public static bool IsExternalPath(string path)
    {
        return !string.IsNullOrEmpty(path) && Path.IsPathRooted(path);
    }
}
