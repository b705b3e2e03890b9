/// <summary>
/// Why the game server closed the session, cast from ResCloseGameServerMessage.Type; the type 3
/// (exit the client) is handled before the cast.
/// </summary>
public enum CloseGameServerResult
{
    CloseServer,
    AccountConflicting,
    BannedAccount
}
