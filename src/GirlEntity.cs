/// <summary>
/// A met girl on the client: her server info, the fashion shown and the dating cooldown that
/// GirlMgr ticks down each second.
/// </summary>
public class GirlEntity
{
    private GirlInfo _info;
    private int _curFashion;
    private int _cdTime;

    public GirlEntity(GirlInfo info)
    {
        Info = info;
    }

    /// <summary>
    /// A new info also resets the shown fashion to the worn dress and the cooldown to the server's.
    /// </summary>
    public GirlInfo Info
    {
        get { return _info; }
        set
        {
            _info = value;
            _curFashion = value.NowDress;
            _cdTime = value.DatingCD;
        }
    }

    public int CurFashion
    {
        get { return _curFashion; }
        set { _curFashion = value; }
    }

    public bool HasDatingTimes
    {
        get { return _info.DatingTimes > 0; }
    }

    public int CDTime
    {
        get { return _cdTime; }
    }

    /// <summary>
    /// Past the last mood level of the girls' table.
    /// </summary>
    public bool IsExceedMaxDatingLevel
    {
        get { return ConfigManager.Instance.GirlMoodConfig.GetConfigById(_info.DatingLevel + 1) == null; }
    }

    public void UpdateCDTime()
    {
        if (_cdTime > 0)
        {
            --_cdTime;
        }
    }

    public void UpdateDatingState(GirlDayRefreshInfo info)
    {
        _info.DatingTimes = info.DatingTimes;
    }
}
