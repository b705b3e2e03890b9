/*
 * Builds and manages the strip of sub-tabs for one main title group. Awake collects the tab items
 * already under the grid. Init hides them all, reuses or clones tabs to fit the group's sub-tab
 * list, sorts them by GroupId and selects a default. When a tab is picked, the others are
 * deselected and SelectEvent passes the main group and tab id to the listener. UpdateTitleStatus
 * refreshes the one tab whose id matches a changed title.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 称号系统子tab
/// </summary>
public class TitleSubTab : MonoBehaviour
{
    public UIGrid gridTab;

    public UIScrollView scrollView;

    public UIScrollBar uisub;
    //该类tab内部选择后触发回调(MainTag, SubGroup)
    public event Callback<TitleMainGroup, int> SelectEvent;

    /// <summary>
    /// The first tab found in Awake; it is the template for any extra tabs.
    /// </summary>
    private TitleSubTabItem _defaultTab;

    private List<TitleSubTabItem> _tabList;

    private TitleMainGroup _curMainGroup;

    void Awake()
    {
        if (gridTab == null || scrollView == null)
        {
            if (Global.DEBUG)
            {

                Debug.LogError("CampSubTab component not bind! ");
            }
        }
        _tabList = new List<TitleSubTabItem>();
        // The list is filled with the tabs already under the grid. At least one must exist, since
        // the first becomes the template.
        gridTab.GetComponentsInChildren(_tabList);

        int cnt = 0;
        for (cnt = 0; cnt < _tabList.Count; ++cnt)
        {
            TitleSubTabItem subTab = _tabList[cnt];

            subTab.SelectEvent += OnSelect;
        }


        _defaultTab = _tabList[0];

        // The grid orders its children through SortTab, which uses the same GroupId order as
        // _tabList.
        gridTab.sorting = UIGrid.Sorting.Custom;
        gridTab.onCustomSort += SortTab;
    }

    private void OnSelect(TitleMainGroup mainGroup, int tag)
    {
        // Every tab whose GroupId differs from the chosen one is deselected; the chosen tab's own
        // state is left as is.
        UnSelectTab(tag);
        if (SelectEvent != null)
        {
            SelectEvent(mainGroup, tag);
        }
    }

    private void OnDestroy()
    {
        for (int cnt = 0; cnt < _tabList.Count; cnt++)
        {
            _tabList[cnt].SelectEvent -= OnSelect;
        }

        if (gridTab != null)
        {
            gridTab.onCustomSort -= SortTab;
        }

    }

    private int SortTab(Transform a, Transform b)
    {
        TitleSubTabItem subTabA = a.GetComponent<TitleSubTabItem>();
        TitleSubTabItem subTabB = b.GetComponent<TitleSubTabItem>();

        return SortTabItem(subTabA, subTabB);
    }

    //根据tab id排序
    private int SortTabItem(TitleSubTabItem a, TitleSubTabItem b)
    {
        // This never returns 0, so equal GroupIds compare in either order; with unique ids it is a
        // plain ascending sort.
        return a.GroupId < b.GroupId ? -1 : 1;
    }
    //根据TitleLevel排序
    private int SortOverTabItem(TitleSubTabItem a, TitleSubTabItem b)
    {
        return a.titleLevel < b.titleLevel ? -1 : 1;
    }

    public void Init(TitleMainGroup mainGroup, bool isReset = false)
    {

        UpdateTitleItemList(mainGroup, isReset);
    }

    /// <summary>
    ///设置默认选中第一个有称号的
    /// </summary>
    private int GetDefaultTabIndex(TitleMainGroup mainGroup)
    {
        // Returns the first tab in this group that has a worn title, otherwise the group's first
        // tab, or -1 if no tab belongs to the group.
        int firstDefault = -1;
        for (int i = 0; i < _tabList.Count; i++)
        {
            TitleSubTabItem item = _tabList[i];

            if (item.MainGroup != mainGroup)
                continue;

            if (firstDefault == -1)
            {
                firstDefault = i;
            }

            if (item.HasWeared)
            {
                return i;
            }
        }
        if (firstDefault == -1 && Global.DEBUG)
        {
            Debug.LogWarning(string.Format("Can't find default tagIndex :{0}", mainGroup));
        }
        return firstDefault;
    }

    private void UnSelectTab(int group)
    {
        for (int i = 0; i < _tabList.Count; i++)
        {
            TitleSubTabItem item = _tabList[i];
            if (item.GroupId != group)
            {
                item.IsSelect = false;

            }
        }
    }


    private TitleSubTabItem GetTab(int index)
    {
        TitleSubTabItem tab = null;
        // An index past the list clones the template under the same parent, hooks its SelectEvent
        // and appends it, so the list only grows.
        if (index < _tabList.Count)
        {
            tab = _tabList[index];
        }
        else
        {
            Transform trans = _defaultTab.transform;
            tab = GameObject.Instantiate(_defaultTab, trans.position, trans.rotation) as TitleSubTabItem;
            tab.transform.parent = trans.parent;
            tab.transform.localScale = trans.localScale;

            tab.SelectEvent += OnSelect;

            _tabList.Add(tab);
        }
        return tab;
    }

    /// <summary>
    /// 设置tab按钮列表信息
    /// </summary>
    /// <param name="mainGroup"></param>
    /// <param name="isReset"></param>
    private void UpdateTitleItemList(TitleMainGroup mainGroup, bool isReset)
    {

        MainTitle titleMain = GameManager.Instance.TitleMgr.GetTitleMain(mainGroup);

        for (int k = 0; k < _tabList.Count; k++)
        {

            TitleSubTabItem item = _tabList[k];

            // Every tab is cleared and hidden first, so tabs left over from a larger group stay
            // hidden.
            item.Clear();

            item.gameObject.SetActive(false);

        }
        _curMainGroup = mainGroup;

        List<TitleInfo> infoList = titleMain.subTabInfoList;

        bool isLYWG = mainGroup == TitleMainGroup.Overview;

        // Overview gets an extra leading tab with id 0 ahead of its sub-tabs. For example, 4
        // entries give 5 tabs, with entry k on tab k+1.
        int count = isLYWG ? infoList.Count + 1 : infoList.Count;

        for (int j = 0; j < count; j++)
        {
            TitleSubTabItem subTabItem = GetTab(j);

            if (isLYWG)
            {
                if (j == 0)
                {
                    subTabItem.Init(0, j, TitleMainGroup.Overview, 0);
                }
                else
                {
                    int subIndex = j - 1;
                    TitleInfo info = infoList[subIndex];
                    subTabItem.Init(info.TagID, j, mainGroup, info.TitleLevel);
                }
            }
            else
            {
                TitleInfo info = infoList[j];
                subTabItem.Init(info.TagID, j, mainGroup, info.TitleLevel);
            }


            subTabItem.gameObject.SetActive(true);
        }
        // After sorting, list positions follow GroupId, so the index GetDefaultTabIndex returns
        // refers to the sorted order.
        _tabList.Sort(SortTabItem);

        gridTab.Reposition();

        scrollView.ResetPosition();

        if (count > 0)
        {
            int defaultId = GetDefaultTabIndex(mainGroup);
            if (defaultId != -1)
            {
                TitleSubTabItem defaultTab = _tabList[defaultId];
                defaultTab.IsSelect = true;
            }
            // Dragging is turned off when the tabs fit, except for Achievement, which always
            // scrolls. When the default tab is at index 5 or later, the scroll bar moves toward
            // it; for example, default 7 of 10 tabs sets the bar to 0.8.
            scrollView.disableDragIfFits = true;
            if (mainGroup == TitleMainGroup.Achievement)
            {
                scrollView.disableDragIfFits = false;
                if (defaultId != -1 && defaultId >= 5)
                {
                    uisub.value = (float)(defaultId + 1) / count;
                }
            }
        }

    }


    private TitleSubTabItem GetSubTab(int group)
    {
        for (int i = 0; i < _tabList.Count; i++)
        {
            var tab = _tabList[i];
            if (tab.GroupId == group)
            {
                return tab;
            }
        }
        return null;
    }
    //更新某称号图标状态
    public void UpdateTitleStatus(int id)
    {

        TitleInfo info = GameManager.Instance.TitleMgr.GetTitleInfo(id);
        for (int j = 0; j < _tabList.Count; j++)
        {
            if (_curMainGroup == TitleMainGroup.Overview)
            {

                // In Overview the tabs are keyed by title level; elsewhere they are keyed by tag
                // id. Only the first matching tab is updated.
                if (_tabList[j].GroupId == info.TitleLevel)
                {
                    _tabList[j].UpdateTitleStatus(info.TitleLevel);
                    break;
                }
            }
            else
            {
                if (_tabList[j].GroupId == info.TagID)
                {
                    _tabList[j].UpdateTitleStatus(info.TagID);
                    break;
                }
            }

        }

    }
}
