/// <summary>
/// Destiny fights. Its settings are the single row of the destiny fight settings table.
/// </summary>
public class DestinyMgr : GameSystem
{
    public static DestinyFightSetting GetDestinyFightSetting()
    {
        return Singleton<ConfigManager>.Instance.DestinyFightSettings.GetConfigById(1);
    }
}
