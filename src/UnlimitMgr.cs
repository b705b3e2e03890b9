/// <summary>
/// Unlimited fights. Its settings are the single row of the unlimited fight settings table.
/// </summary>
public class UnlimitMgr : GameSystem
{
    public static UnlimitFightSetting GetUnlimitFightSetting()
    {
        return Singleton<ConfigManager>.Instance.UnlimitFightSetting.GetConfigById(1);
    }
}
