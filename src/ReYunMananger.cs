/// <summary>
/// Singleton holding an app id string, set to its fixed default value.
/// </summary>
public class ReYunMananger : Singleton<ReYunMananger>
{
    public string appId = "YOUR_REYUN_APP_ID";

    public ReYunMananger()
    {
    }
}
