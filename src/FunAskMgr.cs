/// <summary>
/// Fun quiz (exam). Its settings are the single row of the exam settings table.
/// </summary>
public class FunAskMgr : GameSystem
{
    public static ExamSetting GetExamSetting()
    {
        return Singleton<ConfigManager>.Instance.ExamSetting.GetConfigById(1);
    }
}
