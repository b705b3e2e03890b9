/// <summary>
/// Spawns a level's enemies; the counts are set per level in the scene.
/// </summary>
public class SpawnManager : Singleton<SpawnManager>
{
    public int totalEnermyCount;
    public int totalBossCount;

    public int TotalEnermyCount
    {
        get { return totalEnermyCount; }
    }

    public int TotalBossCount
    {
        get { return totalBossCount; }
    }
}
