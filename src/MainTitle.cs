/*
 * Holds one grouping of title records: buckets keyed by an int, plus a tab list that TitleMgr
 * fills with the first title of each new bucket. Init must run after the buckets are filled. It
 * counts all titles and sorts the tab list, and in the Overview group it sums the attribute
 * bonuses of owned titles. UpdateInfo later writes a new state into the matching record in the tab
 * list and in every bucket, adding a bonus when an Overview title becomes owned. Static helpers
 * scan one bucket for owned, equipped or activatable states, and the instance helpers apply them
 * across all buckets.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MainTitle
{
    /// <summary>
    /// Set by Init and reset to Achievement by Clear; only the Overview value makes Init and
    /// UpdateIml add attribute bonuses, and it also picks the sort order of subTabInfoList.
    /// </summary>
    public TitleMainGroup mainGroup;
    public List<TitleInfo> subTabInfoList = new List<TitleInfo>();
    /// <summary>
    /// TitleMgr keys the achievement and festival views by TagID and the overview view by
    /// TitleLevel.
    /// </summary>
    public Dictionary<int, List<TitleInfo>> titleDic = new Dictionary<int, List<TitleInfo>>();
    /// <summary>
    /// Running sum of the config Proper of owned titles; it only grows, through Init in the
    /// Overview group or an owned transition in UpdateIml.
    /// </summary>
    private CharacterAttributesMin _attributes = new CharacterAttributesMin();
    private int _hasCount = 0;
    private int _totalCount = 0;
    public CharacterAttributesMin Attributes
    {
        get { return _attributes; }
    }
    public int TotalCount
    {
        get { return _totalCount; }
    }
    public int HasCount
    {
        get
        {
            return _hasCount;
        }
    }

    public void Clear()
    {
        mainGroup = TitleMainGroup.Achievement;
        subTabInfoList.Clear();
        titleDic.Clear();
        _hasCount = 0;
        _totalCount = 0;
        // Only the bonus sum is cleared here; mainGroup goes back to Achievement until the next
        // Init.
        _attributes.Clear();
    }

    /// <summary>
    /// Recomputes from scratch, so it can be called again after buckets change; with buckets of 3
    /// and 5 titles TotalCount becomes 8.
    /// </summary>
    public void Init(TitleMainGroup mainGroup)
    {
        this.mainGroup = mainGroup;
        // Cleared first so a second Init does not add the same bonuses twice.
        _attributes.Clear();
        _totalCount = 0;
        foreach (var item in titleDic)
        {
            List<TitleInfo> list = item.Value;
            _totalCount += list.Count;
            if (mainGroup == TitleMainGroup.Overview)
                InitAttributes(list);
        }
        if (mainGroup == TitleMainGroup.Overview)
        {
            subTabInfoList.Sort(SortByTitleLevel);
        }
        else
        {
            subTabInfoList.Sort(SortByTag);
        }
    }

    /// <summary>
    /// Adds each owned title's config Proper; a bucket with no owned title adds nothing.
    /// </summary>
    private void InitAttributes(List<TitleInfo> titleList)
    {
        for (int i = 0; i < titleList.Count; i++)
        {
            TitleInfo t = titleList[i];
            CondtionTitleStatus s = (CondtionTitleStatus)t.State;
            if (IsOwned(s))
            {
                CharacterAttributesMin curCharacterAttributesMin = TitleMgr.GetTitleConfig(t.TitleId).Proper;
                _attributes.Add(curCharacterAttributesMin);
            }
        }
    }

    public void UpdateInfo(TitleInfo titleInfo)
    {
        UpdateIml(titleInfo.TitleId, titleInfo.State, titleInfo.CurTitle, titleInfo.TotalRequire);
    }
    /// <summary>
    /// The -1 defaults mean "keep the stored value", so the two-argument UpdateInfo changes only
    /// State, and an incoming -1 count is also ignored.
    /// </summary>
    private void UpdateIml(int titleId, int state, int curTitle = -1, int totalRequire = -1)
    {
        int index = TitleMgr.FindTitleIndex(subTabInfoList, titleId);
        if (index != -1)
        {
            TitleInfo t = subTabInfoList[index];
            // Ownership is read before the state is overwritten so that only a change from not
            // owned to owned adds a bonus.
            bool lastOwned = IsOwned((CondtionTitleStatus)t.State);
            t.State = state;
            t.CurTitle = curTitle == -1 ? t.CurTitle : curTitle;
            t.TotalRequire = totalRequire == -1 ? t.TotalRequire : totalRequire;
            bool newOwned = IsOwned((CondtionTitleStatus)state);
            if (mainGroup == TitleMainGroup.Overview && !lastOwned && newOwned)
            {
                CharacterAttributesMin curCharacterAttributesMin = TitleMgr.GetTitleConfig(t.TitleId).Proper;
                _attributes.Add(curCharacterAttributesMin);
            }
        }

        // Every bucket is searched, and each one holding this id gets the same update. When the
        // tab list entry is the same object as the bucket entry, as TitleMgr builds them, this
        // second pass already sees the new state, so the bonus is not added again.
        foreach (var items in titleDic)
        {
            List<TitleInfo> titleList = items.Value;
            index = TitleMgr.FindTitleIndex(titleList, titleId);
            if (index == -1)
                continue;
            TitleInfo t = titleList[index];
            bool lastOwned = IsOwned((CondtionTitleStatus)t.State);
            t.State = state;
            t.CurTitle = curTitle == -1 ? t.CurTitle : curTitle;
            t.TotalRequire = totalRequire == -1 ? t.TotalRequire : totalRequire;
            bool newOwned = IsOwned((CondtionTitleStatus)state);
            if (mainGroup == TitleMainGroup.Overview && !lastOwned && newOwned)
            {
                CharacterAttributesMin curCharacterAttributesMin = TitleMgr.GetTitleConfig(t.TitleId).Proper;
                _attributes.Add(curCharacterAttributesMin);
            }
        }
    }

    public void UpdateInfo(int id, int state)
    {
        UpdateIml(id, state);
    }

    /// <summary>
    /// Orders tabs by ascending TagID, which Init uses for the Achievement and Festival groups.
    /// </summary>
    private static int SortByTag(TitleInfo a, TitleInfo b)
    {
        return a.TagID < b.TagID ? -1 : 1;
    }

    /// <summary>
    /// Orders tabs by ascending TitleLevel for the Overview group.
    /// </summary>
    private static int SortByTitleLevel(TitleInfo a, TitleInfo b)
    {
        return a.TitleLevel < b.TitleLevel ? -1 : 1;
    }

    /// <summary>
    /// Recounted on each call by summing GetHasCount over every bucket.
    /// </summary>
    public int GetHasTitleCount()
    {
        int count = 0;
        foreach (var item in titleDic)
        {
            count += GetHasCount(item.Value);
        }
        return count;
    }

    public static int GetHasCount(List<TitleInfo> titleList)
    {
        int cnt = 0;
        for (int i = 0; i < titleList.Count; i++)
        {
            var titleInfo = titleList[i];
            CondtionTitleStatus s = (CondtionTitleStatus)titleInfo.State;
            if (IsOwned(s))
                cnt++;
        }
        return cnt;
    }

    public List<int> GetHasTitleAttribute()
    {
        List<int> cnt = new List<int>();
        foreach (var item in titleDic)
        {
            cnt.Add(GetTitleAttribute(item.Value));
        }
        return cnt;
    }

    /// <summary>
    /// Returns the id of the last owned title in list order, or 0 if none is owned; for ids 5
    /// owned, 7 not, 9 owned the result is 9.
    /// </summary>
    public static int GetTitleAttribute(List<TitleInfo> titleList)
    {
        int cnt = 0;
        for (int i = 0; i < titleList.Count; i++)
        {
            var titleInfo = titleList[i];
            CondtionTitleStatus s = (CondtionTitleStatus)titleInfo.State;
            if (IsOwned(s))
                cnt = titleInfo.TitleId;
        }
        return cnt;
    }

    /// <summary>
    /// A title counts as owned in either the Discharge or the CanWear state; every other state is
    /// not owned.
    /// </summary>
    static private bool IsOwned(CondtionTitleStatus condtionTitleStatus)
    {
        return condtionTitleStatus == CondtionTitleStatus.Discharge || condtionTitleStatus == CondtionTitleStatus.CanWear;
    }

    public static bool IsDischarge(List<TitleInfo> titleList)
    {
        for (int i = 0; i < titleList.Count; i++)
        {
            TitleInfo t = titleList[i];
            CondtionTitleStatus s = (CondtionTitleStatus)t.State;
            if (s == CondtionTitleStatus.Discharge)
            {
                return true;
            }
        }
        return false;
    }

    public static bool CanAchieve(List<TitleInfo> titleList)
    {
        for (int i = 0; i < titleList.Count; i++)
        {
            TitleInfo t = titleList[i];
            CondtionTitleStatus s = (CondtionTitleStatus)t.State;
            if (s == CondtionTitleStatus.CanActivate)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 得到当前装备
    /// </summary>
    public int GetDischargeTag()
    {
        // Returns the key of the first enumerated bucket holding a Discharge title; if there is
        // none it falls back to the first key enumerated, and -1 when there are no buckets.
        int defaultTag = -1;
        foreach (var item in titleDic)
        {
            if (defaultTag == -1)
            {
                defaultTag = item.Key;
            }
            if (IsDischarge(item.Value))
            {
                return item.Key;
            }
        }
        return defaultTag;
    }

    /// <summary>
    /// True as soon as any bucket holds a title in the CanActivate state.
    /// </summary>
    public bool HasCanActiveTitle()
    {
        foreach (var item in titleDic)
        {
            if (CanAchieve(item.Value))
            {
                return true;
            }
        }
        return false;
    }
}
