/// <summary>
/// 公会详细信息
/// </summary>
public class GangDetailInfo
{
    public int Level { get; set; }
    public GangInfo Info { get; set; }
}
