using System.Collections.Generic;

/// <summary>
/// An event of CampSpecialMgr; group is its CampTypeExtend value. campDic holds the entries by sub
/// group.
/// </summary>
public class MainCampExtend : BaseMainCamp
{
    public Dictionary<int, List<CampVoExtend>> campDic = new Dictionary<int, List<CampVoExtend>>();

    public MainCampExtend(int group, CampEntranceType entranceType)
        : base(MainCampType.Extend, group, entranceType)
    {
    }

    /// <summary>
    /// Adds the entry, or replaces the one with the same Id, in its sub group and, for the first
    /// entry of a sub group, in the sub tabs.
    /// </summary>
    public void SetCampVo(CampVoExtend campVo)
    {
        List<CampVoExtend> list;
        if (!campDic.TryGetValue(campVo.SubGroup, out list))
        {
            list = new List<CampVoExtend>();
            campDic.Add(campVo.SubGroup, list);
            SubTabInfoExtendList.Add(campVo);
            SubTabInfoExtendList.Sort(SortBySubGroup);
        }
        int index = list.FindIndex(delegate(CampVoExtend vo) { return vo.Id == campVo.Id; });
        if (index != -1)
            list[index] = campVo;
        else
            list.Add(campVo);

        index = SubTabInfoExtendList.FindIndex(delegate(CampVoExtend vo) { return vo.Id == campVo.Id; });
        if (index != -1)
            SubTabInfoExtendList[index] = campVo;
    }

    public List<CampVoExtend> GetCampVoList(int subGroup)
    {
        List<CampVoExtend> list;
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
        List<CampVoExtend> list = GetCampVoList(subGroup);
        return list != null && CanGetReward(list);
    }

    private static bool CanGetReward(List<CampVoExtend> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].RewardState == CampRewardState.Reached)
                return true;
        }
        return false;
    }

    private static int SortBySubGroup(CampVoExtend a, CampVoExtend b)
    {
        return a.SubGroup.CompareTo(b.SubGroup);
    }
}
