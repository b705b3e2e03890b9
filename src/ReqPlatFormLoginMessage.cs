/// <summary>
/// Login to the game server after a channel SDK login; Token is the sign that the login check gave.
/// </summary>
public class ReqPlatFormLoginMessage : Message
{
    public int ServerId { get; set; }
    public string UserId { get; set; }
    public string Channel { get; set; }
    public string Token { get; set; }
    public string ProductCode { get; set; }
    public string GameVersion { get; set; }
    /// <summary>
    /// Messages received in game before a drop, for a rapid login; -1 for a full login.
    /// </summary>
    public int MsgCount { get; set; }
    public string ChannelLable { get; set; }
    public string Pf { get; set; }
    public string PfKey { get; set; }
    public string PayToken { get; set; }
    public long Time { get; set; }
    /// <summary>
    /// Device JSON; only for an account this device has not logged in before.
    /// </summary>
    public string PhoneInfo { get; set; }
}
