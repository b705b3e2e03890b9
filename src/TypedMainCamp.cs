using System.Collections.Generic;

/// <summary>
/// An event of one of the two event managers, T being its entry type (CampVo for CampMgr's
/// MainCamp, CampVoExtend for CampSpecialMgr's MainCampExtend). campDic holds the entries by sub
/// group; SubTabs is the base's sub tab list of that type.
/// </summary>
public abstract class TypedMainCamp<T> : BaseMainCamp where T : CampVo
{
    public Dictionary<int, List<T>> campDic = new Dictionary<int, List<T>>();

    protected TypedMainCamp(MainCampType type, int group, CampEntranceType entranceType)
        : base(type, group, entranceType)
    {
    }

    protected abstract List<T> SubTabs { get; }

    /// <summary>
    /// Adds the entry, or replaces the one with the same Id, in its sub group and, for the first
    /// entry of a sub group, in the sub tabs.
    /// </summary>
    public void SetCampVo(T campVo)
    {
        List<T> list;
        if (!campDic.TryGetValue(campVo.SubGroup, out list))
        {
            list = new List<T>();
            campDic.Add(campVo.SubGroup, list);
            SubTabs.Add(campVo);
            SubTabs.Sort(SortBySubGroup);
        }
        int index = list.FindIndex(delegate(T vo) { return vo.Id == campVo.Id; });
        if (index != -1)
            list[index] = campVo;
        else
            list.Add(campVo);

        index = SubTabs.FindIndex(delegate(T vo) { return vo.Id == campVo.Id; });
        if (index != -1)
            SubTabs[index] = campVo;
    }

    public List<T> GetCampVoList(int subGroup)
    {
        List<T> list;
        campDic.TryGetValue(subGroup, out list);
        return list;
    }

    public bool CanGetReward()
    {
        foreach (var item in campDic)
        {
            if (CanGetReward(item.Value))
                return true;
        }
        return false;
    }

    public bool CanGetReward(int subGroup)
    {
        List<T> list = GetCampVoList(subGroup);
        return list != null && CanGetReward(list);
    }

    private static bool CanGetReward(List<T> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].RewardState == CampRewardState.Reached)
                return true;
        }
        return false;
    }

    private static int SortBySubGroup(T a, T b)
    {
        return a.SubGroup.CompareTo(b.SubGroup);
    }
}
