/// <summary>
/// 公会申请者的详细信息
/// </summary>
public class ApplyerDetail
{
    public ApplyerDetailInfo detailInfo;
}
