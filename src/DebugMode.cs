/// <summary>
/// Developer settings read from the Cache/DebugMode file; its presence turns debugging on.
/// </summary>
public class DebugMode
{
    public string gameVersion;
    public string serverlistUrl;

    public static void EnableDebug()
    {
        Global.DEBUG = true;
        Global.LOG = true;
        LogUtil.Init(LogEnableType.Log | LogEnableType.Assert | LogEnableType.Warning | LogEnableType.Error | LogEnableType.Exception);
    }
}
