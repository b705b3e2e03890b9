using Newtonsoft.Json;

/// <summary>
/// JSON files read and written through ResourceManager's text files (the persistent copy first,
/// then the packaged one).
/// </summary>
public static class JsonUtility
{
    public const string EXT = ".txt";

    /// <summary>
    /// Returns null (the default) when there is no such file.
    /// </summary>
    public static T Load<T>(string path)
    {
        string text = ResourceManager.LoadTextFile(path, EXT);
        if (string.IsNullOrEmpty(text))
        {
            return default(T);
        }
        return JsonConvert.DeserializeObject<T>(text);
    }

    public static void Save(string path, object obj)
    {
        ResourceManager.SaveTextFile(path, JsonConvert.SerializeObject(obj), EXT);
    }
}
