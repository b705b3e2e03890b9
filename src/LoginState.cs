/// <summary>
/// Login progress. The code compares states with &lt; and &gt;, so the order matters: the platform
/// (SDK) states come before Disconnect, so that a platform login must still connect to the game
/// server, and the game-server states follow in the order they are reached.
/// </summary>
public enum LoginState
{
    None,
    PlatformInitFinish,
    PlatformLogining,
    PlatformSDKLoginSuccess,
    PlatformLoginSuccess,
    Disconnect,
    Connecting,
    Connected,
    Logining,
    LoginSuccessNoPlayer,
    CreatingPlayer,
    LoginSuccess,
    GameStart,
    Logout
}
