using System.Collections.Generic;

/// <summary>
/// An event of CampMgr; group is its CampType value.
/// </summary>
public class MainCamp : TypedMainCamp<CampVo>
{
    public MainCamp(int group, CampEntranceType entranceType)
        : base(MainCampType.Normal, group, entranceType)
    {
    }

    protected override List<CampVo> SubTabs
    {
        get { return SubTabInfoList; }
    }
}
