/// <summary>
/// World boss. Its settings are the single row of the world boss settings table.
/// </summary>
public class WorldBossMgr : GameSystem
{
    public static WorldBossSetting GetWorldBossSetting()
    {
        return Singleton<ConfigManager>.Instance.WorldBossSetting.GetConfigById(1);
    }
}
