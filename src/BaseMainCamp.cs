using System.Collections.Generic;

/// <summary>
/// One event as a main tab. A Normal one (MainCamp, from CampMgr) lists its sub tabs in
/// SubTabInfoList, an Extend one (MainCampExtend, from CampSpecialMgr) in SubTabInfoExtendList;
/// each sub tab is given by the first entry of its sub group.
/// </summary>
public class BaseMainCamp
{
    public enum MainCampType
    {
        Normal,
        Extend,
    }

    public int group;
    public CampEntranceType entranceType;
    private MainCampType _type;
    private List<CampVo> _subTabInfoList = new List<CampVo>();
    private List<CampVoExtend> _subTabInfoExtendList = new List<CampVoExtend>();

    public BaseMainCamp(MainCampType type, int group, CampEntranceType entranceType)
    {
        _type = type;
        this.group = group;
        this.entranceType = entranceType;
    }

    public MainCampType Type
    {
        get { return _type; }
    }

    public List<CampVo> SubTabInfoList
    {
        get { return _subTabInfoList; }
    }

    public List<CampVoExtend> SubTabInfoExtendList
    {
        get { return _subTabInfoExtendList; }
    }

    public static int SortByGroup(BaseMainCamp a, BaseMainCamp b)
    {
        return a.group.CompareTo(b.group);
    }
}
