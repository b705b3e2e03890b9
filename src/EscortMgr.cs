/// <summary>
/// 穿越断界系统管理器
/// </summary>
public class EscortMgr : GameSystem
{
    public static ThroughBoundedSetting GetThroughBoundedSetting()
    {
        // All escort settings come from the single config entry with id 1.
        return Singleton<ConfigManager>.Instance.ThroughBoundedSetting.GetConfigById(1);
    }
}
