/// <summary>
/// Login result. From GameServerLoginFailed on, the values follow the game server's codes:
/// LoginManager adds ResLoginResultMessage.IsSuccess (0 failed, 1 success, 2 and up a reason) to
/// GameServerLoginFailed.
/// </summary>
public enum LoginResult
{
    PlatformLoginFailed,
    PlatformLoginSuccess,
    GameServerLoginFailed,
    GameServerLoginSuccess,
    ServerNotOpen,
    AccountOrPasswordInvalid,
    BannedIp,
    BannedAccount,
    NeedNewVersion,
    ExceedMaxPlayerCount
}
