/// <summary>
/// The game version that the version server reports: the newest app version (with the store link
/// for it), the resource version whose list names the files to have, and where to download them
/// (empty for the download mirrors). Compare orders two dotted version strings.
/// </summary>
public class GameVersion : ResourceUpdate.IResourceVersion
{
    public int IsTest { get; set; }

    public int AppVersion { get; set; }

    public string ResourceVersion { get; set; }

    public string NewAppUrl { get; set; }

    public string ResourceUrl { get; set; }

    public string GetResourceListFileName()
    {
        return "resources_" + ResourceVersion + ".txt";
    }

    /// <summary>
    /// Compares part by part as numbers, so "1.10" comes after "1.9"; a missing or non-numeric
    /// part counts as 0. Less than 0 when a comes before b, 0 when equal, more than 0 after.
    /// </summary>
    public static int Compare(string a, string b)
    {
        string[] partsA = string.IsNullOrEmpty(a) ? new string[0] : a.Split('.');
        string[] partsB = string.IsNullOrEmpty(b) ? new string[0] : b.Split('.');
        int count = partsA.Length > partsB.Length ? partsA.Length : partsB.Length;
        for (int i = 0; i < count; ++i)
        {
            int valueA = i < partsA.Length ? ParsePart(partsA[i]) : 0;
            int valueB = i < partsB.Length ? ParsePart(partsB[i]) : 0;
            if (valueA != valueB)
            {
                return valueA < valueB ? -1 : 1;
            }
        }
        return 0;
    }

    private static int ParsePart(string part)
    {
        int value;
        if (!int.TryParse(part.Trim(), out value))
        {
            return 0;
        }
        return value;
    }
}
