/// <summary>
/// One startup log record for the log collector.
/// </summary>
public class HttpLogData
{
    /// <summary>
    /// HttpLog converts this object with JObject.FromObject, so each property below becomes a JSON
    /// field of the same name, and GameName and GameVersion are added beside them.
    /// </summary>
    public HttpLogData(int step, float time, string content, string account, int serverId, string name, string channelLabel, string platformUid)
    {
        Step = step;
        Time = time;
        Content = content;
        Account = account;
        ServerId = serverId;
        Name = name;
        ChannelLabel = channelLabel;
        PlatformUid = platformUid;
    }

    public int Step { get; set; }
    public float Time { get; set; }
    public string Content { get; set; }
    public string Account { get; set; }
    public int ServerId { get; set; }
    public string Name { get; set; }
    public string ChannelLabel { get; set; }
    public string PlatformUid { get; set; }
}
