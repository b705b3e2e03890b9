/// <summary>
/// One asset bundle of the bundle table (AssetBundleConfig).
/// </summary>
[System.Serializable]
public class AssetBundleInfo
{
    public string name;
}
