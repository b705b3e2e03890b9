/*
 * Shows the sub-tabs for one main archive category in a recycled UIWrapContent list. Init fetches
 * and sorts the category's list, resizes the wrap content and selects the first pooled row.
 * OnUpdateItem binds each pooled ArchiveSubTabItem to its entry's TabId, CharacterId and real
 * index. A row's SelectEvent reaches OnSelect, which clears every other row and forwards the main
 * tab and tab through this class's own SelectEvent to ArchivePanel.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using usercmd;

[RequireComponent(typeof(OpenClosePanel))]
public class ArchiveSubTab : MonoBehaviour 
{
    public UIScrollView scrollView;         //整个的scrollView
    public UIWrapContent wrapArchiveList;   //可以缩到队列

    /// <summary>
    /// Raised with the chosen row's main tab and tab value.
    /// </summary>
    public event Callback<MainArchiveTab, int> SelectEvent;
    private OpenClosePanel _openClose;
    private MainArchiveTab _curMainGroup;

    private List<ArchiveSubTabItem> _archiveSubTabItemList = new List<ArchiveSubTabItem>();
    #region Unity Events

    void Awake()
    {
        if (wrapArchiveList == null || scrollView == null)
        {
            if (Global.DEBUG)
                Debug.LogError("TitleInfoPanel component not bind! ");
        }

        wrapArchiveList.onInitializeItem += OnUpdateItem;
        wrapArchiveList.OnInitItemList += OnInitItemList;
        wrapArchiveList.OnAddItemEvent += OnAddItem;
    }

    void OnDestroy()
    {
        if (wrapArchiveList != null)
        {
            wrapArchiveList.onInitializeItem -= OnUpdateItem;
            wrapArchiveList.OnInitItemList -= OnInitItemList;
            wrapArchiveList.OnAddItemEvent -= OnAddItem;
        }
    }

    #endregion

    void OnSelect(MainArchiveTab mainGroup, int tab)
    {
        UnSelectTab(tab);


        if (SelectEvent != null)
        {
            SelectEvent(mainGroup, tab);
        }
    }


    /// <summary>
    /// The row whose TabId equals tabId is left as it is; every other row is deselected.
    /// </summary>
    void UnSelectTab(int tabId)
    {
        for (int i = 0; i < _archiveSubTabItemList.Count; i++)
        {
            ArchiveSubTabItem tabItem = _archiveSubTabItemList[i];
            if (tabItem.TabId != tabId)
            {
                tabItem.IsSelect = false;
            }
        }
    }

    /// <summary>
    /// 状态更新显示左侧子菜单
    /// </summary>
    /// <param name="mainArchiveTab"></param>
    public void Init(MainArchiveTab mainArchiveTab)
    {
        _curMainGroup = mainArchiveTab;

        //获取物品列表
        List<ArchiveInfo> archiveInfoList = Singleton<GameManager>.Instance.ArchiveMgr.GetMainArchiveInfoTabList(_curMainGroup);

        if (archiveInfoList != null)
        {
            //排序
            archiveInfoList.Sort(ArchiveMgr.SortArchive);
            UpdateArchiveTabListInfo(archiveInfoList);
        }
    }

    void UpdateArchiveTabListInfo(List<ArchiveInfo> archiveInfoList)
    {
        //刷新item列表
        int itemCount = archiveInfoList.Count;
        // Same resize rule as the portrait list: if the count is unchanged the list is forced to
        // refresh, otherwise MaxIndex is set. For example, 4 entries give MaxIndex 3.
        if (wrapArchiveList.MaxIndex == itemCount - 1)
        {
            wrapArchiveList.ForceUpdateItemList();
        }
        else
        {
            wrapArchiveList.MaxIndex = itemCount - 1;
        }

        scrollView.ResetPosition();

        int totalLength = itemCount;

        if (totalLength > 0)
        {
            // 默认选中第一个
            ArchiveSubTabItem selectItem = _archiveSubTabItemList[0];

            // Pooled row 0 is selected by default, after the scroll has been reset to the start.
            selectItem.IsSelect = true;
        }
    }

    void OnUpdateItem(GameObject go, int wrapIndex, int realIndex)
    {
        List<ArchiveInfo> archiveInfoList = Singleton<GameManager>.Instance.ArchiveMgr.GetMainArchiveInfoTabList(_curMainGroup);
        // The row receives the entry's tab (cast to MainArchiveTab), its character id, and
        // realIndex.
        _archiveSubTabItemList[wrapIndex].Init((MainArchiveTab)archiveInfoList[realIndex].TabId, archiveInfoList[realIndex].CharacterId, realIndex);
    }

    void OnInitItemList()
    {
        // Rebuilds the row list from the wrap content's pooled children and subscribes OnSelect on
        // each row.
        _archiveSubTabItemList.Clear();
        List<Transform> itemList = wrapArchiveList.ItemList;

        for (int i = 0; i < itemList.Count; i++)
        {
            Transform item = itemList[i];
            ArchiveSubTabItem archiveSubTabItem = item.GetComponent<ArchiveSubTabItem>();
            archiveSubTabItem.SelectEvent += OnSelect;
            _archiveSubTabItemList.Add(archiveSubTabItem);
        }
    }

    void OnAddItem(Transform item)
    {
        ArchiveSubTabItem archiveSubTabItem = item.GetComponent<ArchiveSubTabItem>();
        archiveSubTabItem.SelectEvent += OnSelect;
        _archiveSubTabItemList.Add(archiveSubTabItem);
    }

    /// <summary>
    /// 更新子类型的状态
    /// </summary>
    /// <param name="id"></param>
    public void UpdateTabStatus(int id)
    {
        // archiveInfo must exist for id. Rows are matched by comparing TabId with the archive's
        // CharacterId; the first match is refreshed, and a row that is not pooled is skipped.
        ArchiveInfo archiveInfo = Singleton<GameManager>.Instance.ArchiveMgr.GetArchiveInfo(id);

        for (int i = 0; i < _archiveSubTabItemList.Count; i++)
        {
            if (_archiveSubTabItemList[i].TabId == archiveInfo.CharacterId)
            {
                _archiveSubTabItemList[i].UpdateArchiveStatus(archiveInfo.CharacterId);
                break;
            }
        }
    }
}
