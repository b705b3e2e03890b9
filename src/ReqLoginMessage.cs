/// <summary>
/// Account login to the game server (the Default platform).
/// </summary>
public class ReqLoginMessage : Message
{
    public int ServerId { get; set; }
    public string Name { get; set; }
    public string Password { get; set; }
    public string GameVersion { get; set; }
    /// <summary>
    /// Messages received in game before a drop, for a rapid login; -1 for a full login.
    /// </summary>
    public int MsgCount { get; set; }
    /// <summary>
    /// Device JSON; only for an account this device has not logged in before.
    /// </summary>
    public string PhoneInfo { get; set; }
}
