/// <summary>
/// Memory road. Its settings are the single row of the memory road settings table.
/// </summary>
public class MemoryRoadMgr : GameSystem
{
    public static MemoryRoadSetting GetMemoryRoadSetting()
    {
        return Singleton<ConfigManager>.Instance.MemoryRoadSetting.GetConfigById(1);
    }
}
