/// <summary>
/// Reply to a login.
/// </summary>
public class ResLoginResultMessage : Message
{
    /// <summary>
    /// 0 failed, 1 success, 2 and up a reason: added to LoginResult.GameServerLoginFailed.
    /// </summary>
    public int IsSuccess { get; set; }
    /// <summary>
    /// 0 when the account has no player on this server.
    /// </summary>
    public int HavePlayer { get; set; }
    /// <summary>
    /// 1 for a rapid login that resumed the session.
    /// </summary>
    public int Type { get; set; }
    public long AccountId { get; set; }
    public string AccountName { get; set; }
    public long CreateTime { get; set; }
    public string GangLeaderAccountName { get; set; }
}
