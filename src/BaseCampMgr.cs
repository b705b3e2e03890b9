using System.Collections.Generic;

/// <summary>
/// Joins the events of CampMgr and CampSpecialMgr for one entrance, as the main tabs show them.
/// </summary>
public class BaseCampMgr : GameSystem
{
    private List<BaseMainCamp> _mainCampList = new List<BaseMainCamp>();

    /// <summary>
    /// Ordered by group. The list is reused by the next call.
    /// </summary>
    public List<BaseMainCamp> GetMainCamp(CampEntranceType entranceType)
    {
        GameManager gameMgr = Singleton<GameManager>.Instance;
        _mainCampList.Clear();
        List<MainCamp> mainCamps = gameMgr.CampMgr.MainCampList;
        for (int i = 0; i < mainCamps.Count; i++)
        {
            if (mainCamps[i].entranceType == entranceType)
                _mainCampList.Add(mainCamps[i]);
        }
        List<MainCampExtend> mainCampExtends = gameMgr.CampSpecialMgr.MainCampList;
        for (int i = 0; i < mainCampExtends.Count; i++)
        {
            if (mainCampExtends[i].entranceType == entranceType)
                _mainCampList.Add(mainCampExtends[i]);
        }
        _mainCampList.Sort(BaseMainCamp.SortByGroup);
        return _mainCampList;
    }
}
