using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// An event of CampSpecialMgr; group is its CampTypeExtend value.
/// </summary>
public class MainCampExtend : TypedMainCamp<CampVoExtend>
{
    private float _overTime = -1;

    public MainCampExtend(int group, CampEntranceType entranceType)
        : base(MainCampType.Extend, group, entranceType)
    {
    }

    /// <summary>
    /// Seconds until the event ends; 0 for an event with no end.
    /// </summary>
    public float OverTimeLeft
    {
        get { return _overTime < 0 ? 0 : Mathf.Max(0f, _overTime - Singleton<TimeManager>.Instance.SystemTime); }
    }

    /// <summary>
    /// The event's seconds left (-1 for no end), as its entries bring it.
    /// </summary>
    public void SetLeftTime(float leftTime)
    {
        _overTime = leftTime < 0 ? -1 : leftTime + Singleton<TimeManager>.Instance.SystemTime;
    }

    protected override List<CampVoExtend> SubTabs
    {
        get { return SubTabInfoExtendList; }
    }
}
