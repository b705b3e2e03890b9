/*
 * Shows one character sub-tab of the achievement screen and keeps the shared current sub-tab in
 * ArchiveMgr up to date. When the bound CustomButton fires, Select writes this tab id to
 * ArchiveMgr.CurSubTab and then raises SelectEvent with the main tab and tab id. Init stores the
 * ids and sets the button state by comparing the tab id with CurSubTab. It then runs
 * UpdateArchiveSubTab, which loads the head portrait and calls UpdateArchiveStatus.
 * UpdateArchiveStatus shows newNotice when MainArchive.CanAchieve returns true for that tab's
 * archive list. Init must set _mainTab before these updates, because the archive list lookup uses
 * it.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 成就界面sub tab
/// </summary>
public class ArchiveSubTabItem : MonoBehaviour
{
    public CustomButton select;
    public GameObject newNotice;
    public UISprite characterSpr;

    /// <summary>
    /// Together with _tabId, this keys the archive list lookup in UpdateArchiveStatus; Clear resets
    /// it to None.
    /// </summary>
    private MainArchiveTab _mainTab;
    private int _tabId;
    private int selectId;
    private int _index;

    /// <summary>
    /// Raised only after ArchiveMgr.CurSubTab has been written, so listeners already see this tab
    /// as the current one.
    /// </summary>
    public event Callback<MainArchiveTab, int> SelectEvent;
    public int TabId
    {
        get
        {
            return _tabId;
        }
    }
    public bool IsSelect
    {
        get
        {
            return select.GetValue();
        }
        set
        {
            select.SetValue(value);
        }
    }

    void Awake()
    {
        // If either binding is missing, the method returns before subscribing, so clicks never
        // reach Select.
        if (characterSpr == null || select == null)
        {
            if (Global.DEBUG)
            {
                Debug.LogError("ArchiveSubTabItem component not bind!");
            }
            return;
        }
        select.SelectEvent += Select;
    }

    void OnDestroy()
    {
        if (select != null)
        {
            select.SelectEvent -= Select;
        }
    }

    private void Select()
    {
        // This is written before SelectEvent fires, and Init on other items compares against this
        // value to choose their selected state.
        Singleton<GameManager>.Instance.ArchiveMgr.CurSubTab = _tabId;
        if (SelectEvent != null)
        {
            SelectEvent(_mainTab, _tabId);
        }
    }

    public void Clear()
    {
        this._tabId = 0;
        _mainTab = MainArchiveTab.None;
        this.gameObject.SetActive(false);
    }

    public void Init(MainArchiveTab mainTab, int tabId, int index)
    {
        _tabId = tabId;
        _mainTab = mainTab;
        _index = index;

        ArchiveMgr archiveMgr = Singleton<GameManager>.Instance.ArchiveMgr;
        if (archiveMgr.CurSubTab == _tabId)
        {
            IsSelect = true;
        }
        else
        {
            IsSelect = false;
            // The highlight object is hidden explicitly for unselected tabs; the selected branch
            // leaves it as the button sets it.
            this.select.hightLight.gameObject.SetActive(false);
        }
        UpdateArchiveSubTab(_tabId);
    }

    public void UpdateArchiveSubTab(int tab)
    {
        // This overwrites _tabId but keeps _mainTab, so a direct call moves the item to another
        // tab under the same main tab.
        _tabId = tab;
        CharacterResourceConfig resourceConfig = null;
        // The tab id is passed as the character id, with 0 as the second argument. The sprite is
        // only changed when a config is found; otherwise the previous sprite and its active state
        // stay as they were.
        CharacterResourceConfig.CharacterResource resource = CharacterResourceConfig.GetResource(_tabId, 0, out resourceConfig);
        if (resourceConfig != null)
        {
            characterSpr.gameObject.SetActive(true);
            characterSpr.atlas = resourceConfig.HeadPortraitAtlas;
            characterSpr.spriteName = resource.headPortrait;
        }
        UpdateArchiveStatus(tab);
    }

    public void UpdateArchiveStatus(int tabId)
    {
        ArchiveMgr archiveMgr = Singleton<GameManager>.Instance.ArchiveMgr;
        // The tabId argument is combined with the stored _mainTab, so Init or Clear decide which
        // main tab is queried.
        List<ArchiveInfo> archiveInfoList = archiveMgr.GetMainArchiveInfoList(_mainTab, tabId);
        bool canAchieve = MainArchive.CanAchieve(archiveInfoList);
        newNotice.SetActive(canAchieve);
    }
}
