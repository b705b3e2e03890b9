/// <summary>
/// Scene object of the prefab settings.
/// </summary>
public class PrefabConfig : Singleton<PrefabConfig>
{
}
