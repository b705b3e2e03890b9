/// <summary>
/// 探索发现系统管理器
/// </summary>
public class DiscoveryMgr : GameSystem
{
    public static DiscoverySetting GetDiscoverySetting()
    {
        // All discovery settings come from the single config entry with id 1.
        return Singleton<ConfigManager>.Instance.DiscoverySetting.GetConfigById(1);
    }
}
