/*
 * Builds and manages the row of main campaign tabs and reports tab selection through SelectEvent,
 * passing the main group and whether a new main group was picked. Init can enable sorting by main
 * group. It fills the tabs from BaseCampMgr for an entrance type, selects the requested tab and
 * scrolls to it when the group changed. Tabs are pooled: those found under the grid in Awake start
 * hidden, and the first one is the clone template, so the grid must hold at least one. Each tab's
 * SelectEvent, clones included, is routed to OnSelect.
 */
using UnityEngine;
using System.Collections.Generic;

public class CampMainTab : MonoBehaviour {

    public UIScrollView titleUIScrollView;

    public UIGrid gridTab;

    private CampMainTabItem _defaultTab;
    private List<CampMainTabItem> _tabList;

    private int _curMainGroup;
    private bool _isNeedResetSubTab;

    private bool _isRegisterSort = false;

    public event Callback<int, bool> SelectEvent;

    // Use this for initialization
    void Awake () {
        if (gridTab == null || titleUIScrollView == null)
        {
            if (Global.DEBUG)
            {
                Debug.LogError("CampSubTab component not bind! ");
            }
        }

        _tabList = new List<CampMainTabItem>();
        gridTab.GetComponentsInChildren<CampMainTabItem>(_tabList);
        int count = 0;
        for (count = 0; count < _tabList.Count; ++count)
        {
            var tabItem = _tabList[count];
            tabItem.SelectEvent += OnSelect;
            tabItem.gameObject.SetActive(false);
        }
       
        _defaultTab = _tabList[0];
    }

    public List<CampMainTabItem> TabList
    {
        get { return _tabList; }
        set { _tabList = value; }
    }

    void OnDestroy()
    {
        for (int i = 0; i < _tabList.Count; ++i)
        {
            var item = _tabList[i];
            item.SelectEvent -= OnSelect;
        }

        UnRegisterSort();
    }

    void UnRegisterSort()
    {
        // _isRegisterSort keeps the custom sort handler from being added twice or removed when it
        // was never added.
        if (!_isRegisterSort)
        {
            return;
        }
        if (gridTab != null)
        {
            gridTab.sorting = UIGrid.Sorting.None;
            gridTab.onCustomSort -= SortGridTab;
        }
        _isRegisterSort = false;
    }

    void RegisterSort()
    {
        if (_isRegisterSort)
        {
            return;
        }
        if (gridTab != null)
        {
            gridTab.sorting = UIGrid.Sorting.Custom;
            gridTab.onCustomSort += SortGridTab;
        }
        _isRegisterSort = true;
    }

    int SortGridTab(Transform a, Transform b)
    {
        var tabA = a.GetComponent<CampMainTabItem>();
        var tabB = b.GetComponent<CampMainTabItem>();
        // This never returns 0, so tabs with an equal MainGroup still get an order; lower groups
        // come first.
        return tabA.MainGroup < tabB.MainGroup ? -1 : 1;
    }

    void OnSelect(int mainGroup)
    {
        if (mainGroup == _curMainGroup)
        {
            return;   
        }

        // _curMainGroup is reset to 0 in Init, so a selection made while it is 0 reports false
        // unless _isNeedResetSubTab is set; once a group is current, any different group reports
        // true.
        bool isSelectNewMain = (_curMainGroup != 0 || _isNeedResetSubTab);
        _curMainGroup = mainGroup;

        // UnSelectCamp marks the new group's tab as selected and lit, and marks every other tab as
        // unselected.
        UnSelectCamp(_curMainGroup);
        if (SelectEvent != null)
        {
            SelectEvent(_curMainGroup, isSelectNewMain);
        }
    }

    public void Init(int mainGroup, CampEntranceType entranceType, bool isNeedResetSubTab = false, bool isRegistSort = false)
    {
        if (isRegistSort)
        {
            RegisterSort();
        }
        else
        {
            UnRegisterSort();
        }

        // This is compared before _curMainGroup is cleared, so the scroll view moves only when
        // Init targets a group other than the current one.
        bool isSameMainCamp = (mainGroup == _curMainGroup);

        _curMainGroup = 0;
        _isNeedResetSubTab = isNeedResetSubTab;

        UpdateCampItemList(entranceType);

        int index = GetCampMainTabIndex(mainGroup);

        if (index != -1)
        {
            _tabList[index].IsSelect = true;
        }

        if (!isSameMainCamp)
        {
            ResetTitleUIScrollView(mainGroup);
        }

        // The reset flag lasts only through this Init call.
        _isNeedResetSubTab = false;
    }

    void ResetTitleUIScrollView(int mainGroup)
    {
        // For a vertical list, the drag amount is the tab's index over the CampMgr.MainCampList
        // count rather than the tab pool size. For example, index 3 of 12 gives 0.25, while an
        // unknown group or an empty list uses 0.
        if (titleUIScrollView.shouldMoveVertically)
        {
            float amount = 0.0f;
            var mainCampList = GameManager.Instance.CampMgr.MainCampList;
            int originItemCount = mainCampList.Count;
            if (originItemCount > 0)
            {
                int index = GetCampMainTabIndex(mainGroup);
                amount = (index == -1) ? 0.0f : (float)index / (float)originItemCount;
            }
            titleUIScrollView.SetDragAmount(0, amount, false);
        }
        else
        {
            titleUIScrollView.ResetPosition();
        }
    }

    void UpdateCampItemList(CampEntranceType entranceType)
    {
        List<BaseMainCamp> originList = GameManager.Instance.BaseCampMgr.GetMainCamp(entranceType);

        int count = originList.Count;
        int itemCount = 0;

        // Tabs are filled in list order from index 0. Normal campaigns use the first regular
        // sub-tab info and all others use the first extended one, so each main campaign needs at
        // least one entry in the matching list.
        for (int i = 0; i < count; ++i)
        {
            var item = GetTab(itemCount);

            BaseMainCamp mainCamp = originList[i];
            if (mainCamp.Type == BaseMainCamp.MainCampType.Normal)
            {
                item.Init(mainCamp.SubTabInfoList[0], i);
            }
            else
            {
                item.Init(mainCamp.SubTabInfoExtendList[0], i);
            }

            ++itemCount;
        }

        // Pooled tabs beyond this entrance type's count are hidden, not destroyed.
        count = _tabList.Count;
        for (; itemCount < count; ++itemCount)
        {
            _tabList[itemCount].gameObject.SetActive(false);
        }

        gridTab.Reposition();
    }

    private CampMainTabItem GetTab(int index)
    {
        CampMainTabItem item = null;
        if (index < _tabList.Count)
        {
            item = _tabList[index];
        }
        else
        {
            var place = _defaultTab.transform;
            item = GameObject.Instantiate(_defaultTab, place.position, place.rotation) as CampMainTabItem;
            item.transform.parent = place.parent;
            item.transform.localScale = place.localScale;
            item.SelectEvent += OnSelect;
            _tabList.Add(item);
        }

        item.gameObject.SetActive(true);
        return item;
    }

    void UnSelectCamp(int mainGroup)
    {
        for (int i = 0; i < _tabList.Count; i++)
        {
            var tabItem = _tabList[i];

            // Tabs without ShowCustomButton only get their IsSelect flag updated.
            if (tabItem.gameObject.transform.GetComponent<ShowCustomButton>() != null)
            {
                if (tabItem.MainGroup == mainGroup)
                {
                    tabItem.gameObject.transform.GetComponent<ShowCustomButton>().ShowLight();
                }
                else
                {
                    tabItem.gameObject.transform.GetComponent<ShowCustomButton>().BackLight();
                }
            }
           
            tabItem.IsSelect = (tabItem.MainGroup == mainGroup);

        }
    }

    public void UpdateRewardState()
    {
        for (int i = 0; i < _tabList.Count; ++i)
        {
            _tabList[i].UpdateRewardStatus();
        }
    }

    private int GetCampMainTabIndex(int mainGroup)
    {
        for (int i = 0; i < _tabList.Count; ++i)
        {
            var item = _tabList[i];
            if(item.MainGroup == mainGroup)
            {
                return i;
            }
        }
        if (Global.DEBUG)
        {
            Debug.LogWarning(string.Format("Can't find mainTab:{0}", mainGroup));
        }
        return -1;
    }
}
