/// <summary>
/// 公会信息
/// </summary>
public class GangInfo
{
    public long GangId { get; set; }
    public string Name { get; set; }
}
