/*
 * Wraps one RechargeExtraInfo and turns ExtProductId3, parsed as a duration, into an absolute
 * deadline on the TimeManager.SystemTime clock, fixed at construction. UpdateLeftTime must be
 * called before the remaining time or expiry is read.
 */
using System.Linq;

public class VipRechargeBaseInfo
{
    int _commodityId;
    int _commodityType;
    RechargeExtraInfo _info;
    int _vipShow;
    float _initOverTime;
    float _leftTime;
    public RechargeExtraInfo Info
    {
        get { return _info; }
    }
    public VipRechargeBaseInfo(RechargeExtraInfo info)
    {
        _info = info;
        _commodityId = info.CommodityId;
        _commodityType = info.DisplayType;
        _vipShow = info.Precondition.Condition;
        float overTime = MathUtil.ParseFloat(info.ExtProductId3);
        InitTime(overTime);
    }
    void InitTime(float overTime)
    {
        _initOverTime = overTime + Singleton<TimeManager>.Instance.SystemTime;
    }
    public void UpdateLeftTime()
    {
        _leftTime = UnityEngine.Mathf.Max(0, _initOverTime - Singleton<TimeManager>.Instance.SystemTime);
    }
    /// <summary>
    /// Before the first UpdateLeftTime call, _leftTime is still 0, so this reads true.
    /// </summary>
    public bool IsExpired
    {
        get { return _leftTime == 0; }
    }
    public float OverTimeLeft
    {
        get { return _leftTime; }
    }
    public int CommodityType
    {
        get { return _commodityType; }
    }
    public int CommodityId
    {
        get { return _commodityId; }
    }
    public int VipShow
    {
        get { return _vipShow; }
    }
}
