/*
 * Festival sub panel of the title system, built like the achievement panel. Init loads and sorts
 * the festival titles for a sub group and sizes a recycled NGUI wrap list, OnUpdateItem fills
 * pooled TitleItem rows by data index, and UpdateInfo refreshes the row showing an id. A buy
 * button opens the purchasable-title panel while TitleMgr reports the festival open, or shows a
 * tip otherwise.
 */
using System.Collections.Generic;
using UnityEngine;
public class TitleFestivalPanel : TitleBasePanel
{
    public UIScrollView scrollView;
    public UIWrapContent wrapTitleList;
    public OpenClosePanel _openCloseBuyPanel;
    public UIButton buyTitle;

    private int _curSubGroup;
    /// <summary>
    /// Follows the wrap content's ItemList order: it is rebuilt in OnInitItemList and extended in
    /// OnAddItem, so wrapIndex indexes it directly.
    /// </summary>
    private List<TitleItem> _titleItemList = new List<TitleItem>();

    private void Awake()
    {
        if (wrapTitleList == null || scrollView == null|| buyTitle == null|| _openCloseBuyPanel==null)
        {
            if (Global.DEBUG)
                Debug.LogError("TitleInfoPanel component not bind! ");
        }
        _openClosePanel = GetComponent<OpenClosePanel>();

        wrapTitleList.onInitializeItem += OnUpdateItem;
        wrapTitleList.OnInitItemList += OnInitItemList;
        wrapTitleList.OnAddItemEvent += OnAddItem;
        EventDelegate.Add(buyTitle.onClick, BuyFestivalTitle);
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
        // Rows are only filled while the panel is open.
        if (!_openClosePanel.IsOpened)
        {
            return;
        }
        var datas = GameManager.Instance.TitleMgr.GetFestivalTitleInfoList(_subGroup);
        _titleItemList[wrapIndex].UpdateTitle(datas[realIndex].TitleId);
    }

    void UpdateTitleListInfo(List<TitleInfo> titleInfoList, int curGroup)
    {
        int count = titleInfoList.Count;
        // Example: 3 titles give MaxIndex 2; if it was already 2, the rows are refreshed
        // explicitly instead.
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
        get { return TitlePanelType.FestivePanel; }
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
        // Only the Festival main group is handled; any other group returns without touching the
        // stored groups or the list.
        if (mainGroup != TitleMainGroup.Festival)
        {
            return;
        }
        _mainGroup = mainGroup;
        _subGroup = subGroup;
        GameManager gm = GameManager.Instance;

        List<TitleInfo> titleInfoList = gm.TitleMgr.GetFestivalTitleInfoList(_subGroup);

        // Sorted in place with TitleMgr.SortTitle before the list is sized.
        titleInfoList.Sort(TitleMgr.SortTitle);
        UpdateTitleListInfo(titleInfoList, subGroup);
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
            if (item.Id == titleId)
            {
                // Stops at the first row bound to the id.
                item.UpdateTitle(titleId);
                break;
            }
        }
    }

    private void BuyFestivalTitle()
    {
        if (GameManager.Instance.TitleMgr.IsFestivalOpen)
        {
             _openCloseBuyPanel.Open();
        }
        else
        {
            AlertMgr.Instance.OpenSimpleTips(LanUtil.GetLanStr(220004));
        }
    }
}
