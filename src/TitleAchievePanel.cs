/*
 * Achievement sub panel of the title system. Init loads the achievement titles for a sub group
 * from TitleMgr, sorts them and sizes a recycled NGUI wrap list. The wrap content then calls
 * OnUpdateItem to fill each pooled TitleItem with the title at a data index, and UpdateInfo
 * refreshes the row currently showing a given id. The TitleItem list follows the wrap content's
 * ItemList order, so wrapIndex indexes it directly.
 */
using System.Collections.Generic;
using UnityEngine;

public class TitleAchievePanel : TitleBasePanel
{
    public UIScrollView scrollView;
    public UIWrapContent wrapTitleList;

    private OpenClosePanel _openClose;

    private int _curSubGroup;
    private List<TitleItem> _titleItemList = new List<TitleItem>();

    private void Awake()
    {
        if (wrapTitleList == null || scrollView == null)
        {
            if (Global.DEBUG)
                Debug.LogError("TitleInfoPanel component not bind! ");
        }
        // Sets the base-class field that OpenPanel and ClosePanel forward to and that gates item
        // updates.
        _openClosePanel = GetComponent<OpenClosePanel>();
        
        wrapTitleList.onInitializeItem += OnUpdateItem;
        wrapTitleList.OnInitItemList += OnInitItemList;
        wrapTitleList.OnAddItemEvent += OnAddItem;
    }

    private void OnDestroy()
    {
        if (wrapTitleList != null)
        {
            wrapTitleList.onInitializeItem -= OnUpdateItem;
            wrapTitleList.OnInitItemList -= OnInitItemList;
            wrapTitleList.OnAddItemEvent -= OnAddItem;
        }
    }
    private void OnUpdateItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (!_openClosePanel.IsOpened)
        {
            return;
        }
        // wrapIndex picks the pooled row and realIndex the title in the sub group's list.
        var datas = GameManager.Instance.TitleMgr.GetAchievementTitleInfoList(_subGroup);
        _titleItemList[wrapIndex].UpdateTitle(datas[realIndex].TitleId);
    }
    void UpdateTitleListInfo(List<TitleInfo> titleInfoList, int curGroup)
    {
        int count = titleInfoList.Count;
        // Example: 5 titles give MaxIndex 4; if it is unchanged, the rows are refreshed explicitly
        // instead. An empty list gives -1.
        if (wrapTitleList.MaxIndex == (count - 1))
        {
            wrapTitleList.ForceUpdateItemList();
        }
        else
        {
            wrapTitleList.MaxIndex = (count - 1);
        }
        scrollView.ResetPosition();
    }

    public override TitlePanelType SubPanelType
    {
        get { return TitlePanelType.AchievePanel; }
    }

    void OnInitItemList()
    {
        _titleItemList.Clear();
        var itemList = wrapTitleList.ItemList;
        for (int i = 0; i < itemList.Count; i++)
        {
            Transform itemGO = itemList[i];
            TitleItem titleItem = itemGO.GetComponent<TitleItem>();
            _titleItemList.Add(titleItem);
        }
    }

    void OnAddItem(Transform item)
    {
        TitleItem titleItem = item.GetComponent<TitleItem>();
        _titleItemList.Add(titleItem);
    }

    private int SortTitleItem(TitleItem a, TitleItem b)
    {
        return a.Id < b.Id ? -1 : 1;
    }
    public override void Init(TitleMainGroup mainGroup, int subGroup)
    {
        // Proceeds only while the stored main group still has its zero value. Once Init stores a
        // nonzero group, later calls return without reloading.
        if (this._mainGroup != 0)
        {
            return;
        }
        _mainGroup = mainGroup;
        _subGroup = subGroup;
        GameManager gm = GameManager.Instance;

        List<TitleInfo> titleInfoList = gm.TitleMgr.GetAchievementTitleInfoList(_subGroup);

        // A null list leaves the wrap list as it was.
        if (titleInfoList != null)
        {
            titleInfoList.Sort(TitleMgr.SortTitle);
            UpdateTitleListInfo(titleInfoList, subGroup);
        }
    }

    public override void UpdateInfo(int id)
    {
        InitTitleInfo(id);
    }

    private void InitTitleInfo(int titleId)
    {
        int count = _titleItemList.Count;
        for (int i = 0; i < count; i++)
        {
            TitleItem item = _titleItemList[i];
            // Only a row currently bound to the id is refreshed; a title scrolled out of view gets
            // new data when a row is reused for it.
            if (item.Id == titleId)
            {
                item.UpdateTitle(titleId);
                break;
            }
        }
    }
}
