/// <summary>
/// Soul trial. Its settings are the single row of the soul trial settings table.
/// </summary>
public class SoulTrialMgr : GameSystem
{
    public static SoulTrialSetting GetSoultrialSetting()
    {
        return Singleton<ConfigManager>.Instance.SoulTrialSetting.GetConfigById(1);
    }
}
