/// <summary>
/// State of the game server connection. None is the state before the first connect and after
/// StopNetWork.
/// </summary>
public enum NetState
{
    None,
    Connecting,
    Connected,
    Droped
}
