/// <summary>
/// Limited arena. Its settings are the single row of the limited arena settings table.
/// </summary>
public class LimitArenaMgr : GameSystem
{
    public static LimitArenaSetting GetLimitArenaSetting()
    {
        return Singleton<ConfigManager>.Instance.LimitArenaSetting.GetConfigById(1);
    }
}
