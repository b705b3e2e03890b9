/// <summary>
/// Advance trial. Its settings are the single row of the advance trial settings table.
/// </summary>
public class AdvanceTrialMgr : GameSystem
{
    public static AdvanceTrialSetting GetAdvanceTrialSetting()
    {
        return Singleton<ConfigManager>.Instance.AdvanceTrialSetting.GetConfigById(1);
    }
}
