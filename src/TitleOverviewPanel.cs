/*
 * Runs the title overview sub-panel, which switches between a summary view and a scrolling list of
 * the titles in one sub-group. Init picks the view from the sub-group, where zero means the
 * summary. Each view's open event closes the other view and refreshes its own data. The list uses
 * a wrap content that recycles a fixed set of TitleItem rows: the row cache is filled from the
 * wrap content's init and add events, and OnUpdateItem binds a recycled row to the data index it
 * now shows. Title change events from TitleMgr refresh the matching recent-title slot, and
 * UpdateInfo refreshes the matching visible row.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 称号总览面板
/// </summary>
public class TitleOverviewPanel : TitleBasePanel
{
    /// <summary>
    /// Slots for recently obtained titles, filled position by position from
    /// TitleMgr.RecentlyTitleList.
    /// </summary>
    public List<RecentTitleItem> _recentList;

    public UIGrid gridtitle;

    public TitleAttribute titleAttribute;   //已激活称号加成

    public UISlider titleAchieveSpr;  //成就称号进度

    public UISlider titleFestivalSpr;  //节日称号进度

    public UILabel achieveLabel;    //成就文字

    public UILabel festivalLabel;   //节日文字

    public UIScrollView scrollView;

    public UIWrapContent wrapTitleList;

    public OpenClosePanel OverviewPanel;

    public OpenClosePanel titlelistPanel;

    /// <summary>
    /// Cache of the TitleItem components on the wrap content's rows, indexed by wrap index rather
    /// than by data index.
    /// </summary>
    private List<TitleItem> _titleItemList = new List<TitleItem>();


    private OpenClosePanel _openClose;

    private int _curSubGroup;

    //称号属性
    int atkNum = 0;

    int defNum = 0;

    int hpNum = 0;

    int staNum = 0;

    void Awake()
    {
        // Missing bindings are only logged here; Awake goes on and subscribes anyway.
        if (wrapTitleList == null
            || scrollView == null
            || scrollView == null
            || OverviewPanel == null
            || titleAttribute == null
            || _recentList == null
            || titlelistPanel == null)
        {
            if (Global.DEBUG)
            {

                Debug.LogError("TitleInfoPanel component not bind! ");
            }
        }

        // Each view's open-start handler closes the other view without animation and refreshes its
        // own contents, so only one of the two views is up at a time.
        OverviewPanel.OnOpenStartEvent += OnOverviewOpenStart;
        // _openClosePanel is an inherited field. Its open state gates the wrap-content and
        // title-change callbacks below.
        _openClosePanel = GetComponent<OpenClosePanel>();

        titlelistPanel.OnOpenStartEvent += OnTitleListOpenStaart;

        TitleMgr mgr = GameManager.Instance.TitleMgr;
        mgr.SingleTitleChangedEvent += UpdateTitleStatus;



        // The wrap content raises onInitializeItem when a row moves to a new data index.
        // OnInitItemList and OnAddItem keep _titleItemList in step with the rows.
        wrapTitleList.onInitializeItem += OnUpdateItem;
        wrapTitleList.OnInitItemList += OnInitItemList;
        wrapTitleList.OnAddItemEvent += OnAddItem;

    }
    private void OnOverviewOpenStart(object param)
    {
        titlelistPanel.Close(false);
        UpdateOveriew();
    }

    private void OnTitleListOpenStaart(object param)
    {
        OverviewPanel.Close(false);
        UpdateTitleList(_mainGroup, _subGroup);
        scrollView.ResetPosition();
    }

    void OnDestroy()
    {
        if (wrapTitleList != null)
        {
            wrapTitleList.onInitializeItem -= OnUpdateItem;
            wrapTitleList.OnInitItemList -= OnInitItemList;
            wrapTitleList.OnAddItemEvent -= OnAddItem;
        }

        if (OverviewPanel != null)
        {
            OverviewPanel.OnOpenStartEvent -= OnOverviewOpenStart;
        }
        if (titlelistPanel != null)
        {
            titlelistPanel.OnOpenStartEvent -= OnTitleListOpenStaart;
        }

        GameManager gmg = GameManager.Instance;

        if (gmg != null)
        {
            TitleMgr mgr = gmg.TitleMgr;
            mgr.SingleTitleChangedEvent -= UpdateTitleStatus;
        }
    }



    private void OnUpdateItem(GameObject go, int wrapIndex, int realIndex)
    {
        // Rows are not rebound while the panel is closed.
        if (!_openClosePanel.IsOpened)
            return;


        List<TitleInfo> list = GameManager.Instance.TitleMgr.GetOverviewTitleInfoList(_subGroup);

        // wrapIndex picks the physical row and realIndex the data entry it now shows. For example,
        // with 5 rows, data index 7 may land on row 2.
        _titleItemList[wrapIndex].UpdateTitle(list[realIndex].TitleId);
    }

    private void UpdateTitleListInfo(List<TitleInfo> titleInfoList, int curGroup)
    {
        int actualCnt = titleInfoList.Count;

        // MaxIndex holds the last data index, so 12 titles give 11 and an empty list gives -1. If
        // the count is unchanged, the rows are rebound through ForceUpdateItemList; otherwise the
        // new MaxIndex is assigned.
        if (wrapTitleList.MaxIndex == actualCnt - 1)
        {
            wrapTitleList.ForceUpdateItemList();
        }
        else
        {
            wrapTitleList.MaxIndex = actualCnt - 1;
        }

        scrollView.ResetPosition();
    }



    public override TitlePanelType SubPanelType
    {
        get { return TitlePanelType.Overview; }
    }



    private void OnInitItemList()
    {
        // Rebuilding from ItemList in order keeps each cache position equal to its row's wrap
        // index, which OnUpdateItem depends on.
        _titleItemList.Clear();
        List<Transform> list = wrapTitleList.ItemList;
        for (int i = 0; i < list.Count; i++)
        {
            Transform item = list[i];
            TitleItem titleItem = item.GetComponent<TitleItem>();
            _titleItemList.Add(titleItem);
        }
    }

    private void OnAddItem(Transform item)
    {
        TitleItem titleItem = item.GetComponent<TitleItem>();
        _titleItemList.Add(titleItem);
    }
    public override void Init(TitleMainGroup mainGroup, int subGroup, TitlePanelType panelType)
    {
        _mainGroup = mainGroup;
        _subGroup = subGroup;

        // A subGroup of 0 selects the summary view; any other value loads and shows that
        // sub-group's list.
        if (subGroup != 0)
        {
            UpdateTitleList(mainGroup, subGroup);
            titlelistPanel.Open();
            OverviewPanel.Close(false);
        }
        else
        {
            UpdateOveriew();
            OverviewPanel.Open();
            titlelistPanel.Close(false);
        }

    }

    private void UpdateTitleList(TitleMainGroup mainGroup, int subLevel)
    {
        List<TitleInfo> list = GameManager.Instance.TitleMgr.GetOverviewTitleInfoList(subLevel);
        // The list is sorted with TitleMgr.SortTitle before the wrap content is resized to it.
        list.Sort(TitleMgr.SortTitle);
        UpdateTitleListInfo(list, subLevel);
    }

    //处理总览界面数据
    private void UpdateOveriew()
    {
        TitleMgr tmg = GameManager.Instance.TitleMgr;

        MainTitle fesMainTitle = tmg.GetTitleMain(TitleMainGroup.Festival);
        int fesValue = fesMainTitle.GetHasTitleCount();
        int totalfes = fesMainTitle.TotalCount;

        MainTitle achieveTitleMain = tmg.GetTitleMain(TitleMainGroup.Achievement);
        int achieveHasCount = achieveTitleMain.GetHasTitleCount();
        int totalAchieve = achieveTitleMain.TotalCount;


        // Each bar shows owned count over total; for example, 3 of 12 achievement titles give
        // 0.25.
        float achieveProgress = (float)achieveHasCount / totalAchieve;
        float festivalProgress = (float)fesValue / totalfes;

        titleAchieveSpr.value = achieveProgress;
        titleFestivalSpr.value = festivalProgress;

        //更新最近获得称号
        List<int> list = GameManager.Instance.TitleMgr.RecentlyTitleList;
        // Each slot takes the id at the same position, so RecentlyTitleList must have at least as
        // many entries as there are slots.
        for (int i = 0; i < _recentList.Count; i++)
        {
            _recentList[i].init(list[i]);
        }

        //称号属性加成
        List<TitleLevelInfo> _list = tmg.ActivateTitleList;

        int atkPerV = 0;

        int hpPerV = 0;

        int staPerV = 0;

        int defPerV = 0;


        // The totals are fields, so they are zeroed before summing; otherwise each refresh would
        // add on top of the last one.
        Clear();

        for (int i = 0; i < _list.Count; ++i)
        {
            int cnt = _list[i].ActivateNum;

            TitleOverViewType level = (TitleOverViewType)_list[i].Level;

            // Each activated title adds a fixed bonus set by its level, and any level beyond
            // Effect uses the last set. Example: 2 activated Pic titles add 54 atk, 2600 hp, 172
            // sta and 42 def.
            if (level == TitleOverViewType.Lable)
            {
                atkPerV = cnt * 9;
                hpPerV = cnt * 430;
                staPerV = cnt * 28;
                defPerV = cnt * 7;

            }
            else if (level == TitleOverViewType.Pic)
            {
                atkPerV = cnt * 27;
                hpPerV = cnt * 1300;
                staPerV = cnt * 86;
                defPerV = cnt * 21;
            }
            else if (level == TitleOverViewType.Effect)
            {
                atkPerV = cnt * 55;
                hpPerV = cnt * 2600;
                staPerV = cnt * 172;
                defPerV = cnt * 42;
            }
            else
            {
                atkPerV = cnt * 165;
                hpPerV = cnt * 7800;
                staPerV = cnt * 516;
                defPerV = cnt * 126;
            }

            atkNum += atkPerV;
            hpNum += hpPerV;
            staNum += staPerV;
            defNum += defPerV;
        }

        titleAttribute.atkLabel.text = LanUtil.GetLanStr(12) + atkNum.ToString();
        titleAttribute.hpLabel.text = LanUtil.GetLanStr(10) + hpNum.ToString();
        titleAttribute.staLabel.text = LanUtil.GetLanStr(15) + staNum.ToString();
        titleAttribute.defLabel.text = LanUtil.GetLanStr(14) + defNum.ToString();

        achieveLabel.text = string.Format(LanUtil.GetLanStr(220010), achieveHasCount, totalAchieve);

        festivalLabel.text = string.Format(LanUtil.GetLanStr(220010), fesValue, totalfes);
    }


    private void Clear()
    {
        atkNum = 0;
        hpNum = 0;
        staNum = 0;
        defNum = 0;
    }
    //由匹配称号的变化引起的最近获得称号的更新
    private void UpdateTitleStatus(TitleChangeType changeType, int id)
    {
        if (!_openClosePanel.IsOpened)
            return;

        // Only a slot already showing this id is refreshed, and a slot whose Id is -1 never
        // matches, so a newly gained title does not enter the slots here.
        for (int i = 0; i < _recentList.Count; i++)
        {
            RecentTitleItem Rti = _recentList[i];
            //匹配称号
            if (Rti.Id == id && Rti.Id != -1)
            {
                Rti.init(id);
                break;
            }
        }

    }

    public override void UpdateInfo(int id)
    {
        InitTitleInfo(id);
    }

    private void InitTitleInfo(int titleId)
    {
        // Only the row currently bound to this title is refreshed. If that title is scrolled out
        // of view, no row matches and nothing changes.
        int itemCount = _titleItemList.Count;
        for (int i = 0; i < itemCount; i++)
        {
            TitleItem item = _titleItemList[i];
            if (item.Id == titleId)
            {
                item.UpdateTitle(titleId);
                break;
            }
        }
    }


}
