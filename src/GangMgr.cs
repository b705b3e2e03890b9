/// <summary>
/// The player's gang: its details (null without a gang) and the applicants to it.
/// </summary>
public class GangMgr : GameSystem
{
    private GangDetailInfo _gangDetail;
    private GangApplyerMgr _gangApplyerMgr = new GangApplyerMgr();

    public GangDetailInfo GangDetail
    {
        get
        {
            return _gangDetail;
        }
    }

    public bool HasGang
    {
        get
        {
            return _gangDetail != null;
        }
    }

    public GangApplyerMgr GangApplyerMgr
    {
        get
        {
            return _gangApplyerMgr;
        }
    }

    public override void OnLogout()
    {
        _gangDetail = null;
        _gangApplyerMgr.Clear();
    }
}
