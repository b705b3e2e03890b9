using System.Collections.Generic;

/// <summary>
/// An event of CampMgr; group is its CampType value. campDic holds the entries by sub group.
/// </summary>
public class MainCamp : BaseMainCamp
{
    public Dictionary<int, List<CampVo>> campDic = new Dictionary<int, List<CampVo>>();

    public MainCamp(int group, CampEntranceType entranceType)
        : base(MainCampType.Normal, group, entranceType)
    {
    }

    /// <summary>
    /// Adds the entry, or replaces the one with the same Id, in its sub group and, for the first
    /// entry of a sub group, in the sub tabs.
    /// </summary>
    public void SetCampVo(CampVo campVo)
    {
        List<CampVo> list;
        if (!campDic.TryGetValue(campVo.SubGroup, out list))
        {
            list = new List<CampVo>();
            campDic.Add(campVo.SubGroup, list);
            SubTabInfoList.Add(campVo);
            SubTabInfoList.Sort(SortBySubGroup);
        }
        int index = list.FindIndex(delegate(CampVo vo) { return vo.Id == campVo.Id; });
        if (index != -1)
            list[index] = campVo;
        else
            list.Add(campVo);

        index = SubTabInfoList.FindIndex(delegate(CampVo vo) { return vo.Id == campVo.Id; });
        if (index != -1)
            SubTabInfoList[index] = campVo;
    }

    public List<CampVo> GetCampVoList(int subGroup)
    {
        List<CampVo> list;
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
        List<CampVo> list = GetCampVoList(subGroup);
        return list != null && CanGetReward(list);
    }

    private static bool CanGetReward(List<CampVo> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].RewardState == CampRewardState.Reached)
                return true;
        }
        return false;
    }

    private static int SortBySubGroup(CampVo a, CampVo b)
    {
        return a.SubGroup.CompareTo(b.SubGroup);
    }
}
