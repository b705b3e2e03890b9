using System.Collections.Generic;

/// <summary>
/// What CampMgr and CampSpecialMgr share: their running events (TMain, each holding entries of
/// TVo), ordered by group, and the lookups and reward checks on them.
/// </summary>
public abstract class TypedCampMgr<TMain, TVo> : GameSystem where TMain : TypedMainCamp<TVo> where TVo : CampVo
{
    private List<TMain> _mainCampList = new List<TMain>();

    public override void OnLogin(bool isInit)
    {
        if (isInit == false)
            return;
        _mainCampList.Clear();
    }

    /// <summary>
    /// Ordered by group.
    /// </summary>
    public List<TMain> MainCampList
    {
        get { return _mainCampList; }
    }

    /// <summary>
    /// Null when no event of the group is running.
    /// </summary>
    protected TMain GetMainCamp(int group)
    {
        for (int i = 0; i < _mainCampList.Count; i++)
        {
            if (_mainCampList[i].group == group)
                return _mainCampList[i];
        }
        return null;
    }

    public bool CanGetReward(TMain mainCamp)
    {
        return mainCamp != null && mainCamp.CanGetReward();
    }

    /// <summary>
    /// The first event of the entrance with a reward to take, else its first event, else 0.
    /// </summary>
    public int GetDefaultMainGroupExtend(CampEntranceType entranceType)
    {
        int defaultGroup = 0;
        for (int i = 0; i < _mainCampList.Count; i++)
        {
            TMain mainCamp = _mainCampList[i];
            if (mainCamp.entranceType != entranceType)
                continue;
            if (mainCamp.CanGetReward())
                return mainCamp.group;
            if (defaultGroup == 0)
                defaultGroup = mainCamp.group;
        }
        return defaultGroup;
    }

    /// <summary>
    /// The first event of the entrance, or null.
    /// </summary>
    public TMain FindMainCampByEntranceType(CampEntranceType entranceType)
    {
        return _mainCampList.Find(delegate(TMain mainCamp) { return mainCamp.entranceType == entranceType; });
    }

    /// <summary>
    /// The entries of the sub group of the event, or null.
    /// </summary>
    public List<TVo> GetCampVoList(int mainGroup, int subGroup)
    {
        TMain mainCamp = GetMainCamp(mainGroup);
        return mainCamp == null ? null : mainCamp.GetCampVoList(subGroup);
    }

    public TVo GetCampVo(int id, int mainGroup, int subGroup)
    {
        List<TVo> list = GetCampVoList(mainGroup, subGroup);
        return list == null ? null : list.Find(delegate(TVo vo) { return vo.Id == id; });
    }

    /// <summary>
    /// The reward item that would not fit in the bag, or null. The client knows no bag limit, so
    /// every reward fits.
    /// </summary>
    public static ItemInfo GetFullItemAfterReward(List<CampBaseReward> rewardList)
    {
        return null;
    }

    protected abstract TMain NewMainCamp(int group, CampEntranceType entranceType);

    protected TMain AddCampVo(TVo campVo)
    {
        TMain mainCamp = GetMainCamp(campVo.MainGroup);
        if (mainCamp == null)
        {
            mainCamp = NewMainCamp(campVo.MainGroup, campVo.EntranceType);
            _mainCampList.Add(mainCamp);
            _mainCampList.Sort(BaseMainCamp.SortByGroup);
        }
        mainCamp.SetCampVo(campVo);
        return mainCamp;
    }
}
