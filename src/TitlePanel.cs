/*
 * Hosts the title system window: three main toggles (achievement, festival and overview), a
 * sub-tab strip, and sub-panels shown one at a time. The entry type passed when the window opens
 * decides what shows. One type brings up the main view and selects the toggle for the group
 * TitleMgr reports; the others bring up the buy panel. A toggle change rebuilds the sub-tab strip,
 * and the strip's selection event then picks and initializes the matching sub-panel. Title change
 * events raise buy or activation tips and, while the main view is open, refresh the current
 * sub-panel and sub-tab.
 */
using UnityEngine;

/// <summary>
/// 称号系统
/// </summary>
[RequireComponent(typeof(OpenClosePanel))]
public class TitlePanel : MonoBehaviour
{
    public UIToggle achieveToggle   //成就称号

    ;
    public UIToggle festivalToggle   //节日称号

    ;        

    public UIToggle overviewToggle;  //称号总览

    /// <summary>
    /// Sub-panels are looked up by SubPanelType; if two share a type, the later one wins.
    /// </summary>
    public TitleBasePanel[] titleSubPanelList;

    public TitleSubTab subTab;       //tab子面板列表

    public UIButton btnClose;        //关闭

    /// <summary>
    /// The sub-panel last opened by UpdateCurSubPanel. It is closed before another opens, and it
    /// receives title update calls.
    /// </summary>
    private TitleBasePanel _curSubPanel;

    private OpenClosePanel _openClosePanel;

    public OpenClosePanel _titlePanel;

    public OpenClosePanel _buyPanel;

    public OpenClosePanel _previewPanel;

    /// <summary>
    /// The main group the strip was last built for. OnChangeTag rebuilds only when the group
    /// differs, and closing resets this to None so the next open rebuilds.
    /// </summary>
    private TitleMainGroup _currentFilterType = TitleMainGroup.None;

    private CanBuyTitlePanel _canBuyPanel;

    /// <summary>
    /// Title name kept between the buy prompt and its follow-up tip.
    /// </summary>
    private string _titlename = string.Empty;

    void Awake()
    {
        // Awake stops here if bindings are missing, so no events get wired.
        if (achieveToggle == null
            || festivalToggle == null
            || overviewToggle == null
            || btnClose == null
            || _buyPanel == null
            || _titlePanel == null)
        {
            if (Global.DEBUG)
            {
                Debug.LogError("Component not bind properly!");
            }
            return;
        }

        _canBuyPanel = _buyPanel.gameObject.GetComponent<CanBuyTitlePanel>();

        _openClosePanel = GetComponent<OpenClosePanel>();
        _openClosePanel.OnOpenStartEvent += OnPanelOpenStart;

        EventDelegate.Add(btnClose.onClick, OnOpenMainPanel);
        EventDelegate.Add(achieveToggle.onChange, OnChangeTag);
        EventDelegate.Add(festivalToggle.onChange, OnChangeTag);
        EventDelegate.Add(overviewToggle.onChange, OnChangeTag);

        TitleMgr mgr = GameManager.Instance.TitleMgr;
        mgr.SingleTitleChangedEvent += OnSingleTitleInfoChanged;
        subTab.SelectEvent += OnSelectSubTab;

    }
    void OnDestroy()
    {
        GameManager gmg = GameManager.Instance;
        if (gmg != null)
        {
            TitleMgr mgr = gmg.TitleMgr;
            mgr.SingleTitleChangedEvent -= OnSingleTitleInfoChanged;
        }
        if (subTab != null)
        {
            subTab.SelectEvent -= OnSelectSubTab;
        }
    }

    private void OnSelectSubTab(TitleMainGroup mainGroup, int subGroup)
    {
        if (!_openClosePanel.IsOpened)
            return;
     
        UpdateCurSubPanel(mainGroup, subGroup);
    }

    private void OnPanelOpenStart(object param)
    {

        // The open parameter must be a TitleEntranceType. None brings up the main view; any other
        // value brings up the buy panel alone.
        TitleEntranceType enterType = (TitleEntranceType)param;

        if (enterType == TitleEntranceType.None)
        {
            _titlePanel.Open();
            _buyPanel.Close(false);
            _previewPanel.Close(false);
            //同步服务器后
            TitleMgr mgr = GameManager.Instance.TitleMgr;
            TitleMainGroup subtitle = mgr.GetMainGroup();
            UIToggle toggle = CheckScelectToggle(subtitle);
            // If the toggle is already on, setting it to true again does not fire OnChangeTag, so
            // the strip is built directly with reset. Otherwise, setting it fires OnChangeTag,
            // which builds the strip.
            if (toggle.value)
            {
                subTab.Init(subtitle, true);
            }
            toggle.value = true;
        }
        else
        {
            _buyPanel.Open(false);
            // When reached this way, the buy panel shows its close button instead of its back
            // button.
            _canBuyPanel.closeButton.gameObject.SetActive(true);
            _canBuyPanel.backButton.gameObject.SetActive(false);
            _titlePanel.Close(false);
            _previewPanel.Close(false);
        }
    }

    #region 界面控制

    public void OnOpenMainPanel()
    {
        _currentFilterType = TitleMainGroup.None;

        MainSceneUIManager mgr = SceneSingleton<MainSceneUIManager>.Instance;
        if (null != mgr)
        {
            mgr.ClosePanel(PanelType.TitleSystemPanel);
        }
    }

    //切换主tag
    private void OnChangeTag()
    {
        // Toggle changes also fire for the toggle turning off. Only the one turning on is handled,
        // and never while the window is closed.
        if (!_openClosePanel.IsOpened || !UIToggle.current.value)
            return;

        TitleMainGroup filterType = CheckSelectTag();

        if (_currentFilterType != filterType)
        {
            _currentFilterType = filterType;
            subTab.Init(_currentFilterType);
        }

    }

    private void UpdateCurSubPanel(TitleMainGroup mainGroup, int subGroup)
    {
        // CheckSelectPanel maps the main group to a panel type. An unknown group maps to None and
        // finds no panel, so only a warning is logged, after the previous sub-panel has already
        // been closed.
        TitlePanelType panelType = CheckSelectPanel(mainGroup);
        if (Global.LOG)
        {
            Debug.Log(string.Format("mainGroup:{0} subGroup:{1} panelType:{2}", mainGroup, subGroup, panelType));
        }

        if (_curSubPanel != null)
        {
            _curSubPanel.ClosePanel();
        }

        TitleBasePanel funcSubPanel = null;
        for (int i = 0; i < titleSubPanelList.Length; i++)
        {
            TitleBasePanel item = titleSubPanelList[i];

            if (item.SubPanelType == panelType)
            {
                funcSubPanel = item;
            }
        }

        if (funcSubPanel != null)
        {
            _curSubPanel = funcSubPanel;
            _curSubPanel.OpenPanel();
            // Only the overview panel is given its panel type as a third argument.
            if (_curSubPanel.SubPanelType == TitlePanelType.Overview)
            {
                _curSubPanel.Init(mainGroup, subGroup, _curSubPanel.SubPanelType);
            }
            else
            {
                _curSubPanel.Init(mainGroup, subGroup);
            }
        }
        else
        {
            if (Global.DEBUG)
                Debug.LogWarning(string.Format("Can't find titleSubPanelType:{0}", panelType));
        }
    }

    #endregion

    #region 查看称号相关


    private TitleMainGroup CheckSelectTag()
    {
        if (achieveToggle.value)
            return TitleMainGroup.Achievement;        //成就称号
        if (festivalToggle.value)
            return TitleMainGroup.Festival;           //节日称号
        if (overviewToggle.value)
            return TitleMainGroup.Overview;           //称号总览
        return TitleMainGroup.None;
    }


    private UIToggle CheckScelectToggle(TitleMainGroup mainGroup)
    {
        if (mainGroup == TitleMainGroup.Achievement)
            return achieveToggle;        //成就称号
        if (mainGroup == TitleMainGroup.Festival)
            return festivalToggle;           //节日称号
        if (mainGroup == TitleMainGroup.Overview)
            return overviewToggle;           //称号总览
        // Unknown groups fall back to the achievement toggle, so OnPanelOpenStart always gets a
        // toggle to set.
        return achieveToggle;
    }

    private TitlePanelType CheckSelectPanel(TitleMainGroup mainGroup)
    {
        if (mainGroup == TitleMainGroup.Achievement)
            return TitlePanelType.AchievePanel;        //成就称号
        if (mainGroup == TitleMainGroup.Festival)
            return TitlePanelType.FestivePanel;           //节日称号
        if (mainGroup == TitleMainGroup.Overview)
            return TitlePanelType.Overview;           //称号总览
        return TitlePanelType.None;
    }

    #endregion


    #region 购买返回

    /// <summary>
    /// Runs after the player answers the buy prompt; only a yes shows the follow-up tip with the
    /// stored name.
    /// </summary>
    private void OnReturnTips(bool yesOrNo)
    {
        if (yesOrNo)
        {
            Singleton<AlertMgr>.Instance.OpenSimpleTips(string.Format(LanUtil.GetLanStr(220008), _titlename));
        }

    }

    private void OnSingleTitleInfoChanged(TitleChangeType type, int id)
    {
        // The tips show even when the window is closed; only the refresh below needs both the
        // window and the main view open.
        TitleConfig titleInfo = TitleMgr.GetTitleConfig(id);
        int titleName = titleInfo.TitleName;
        string name = LanUtil.GetLanStr(titleName);
        AlertMgr mgr = Singleton<AlertMgr>.Instance;
        if (type == TitleChangeType.Buy)
        {
            _titlename = name;
            Singleton<AlertMgr>.Instance.OpenYesPanel(string.Format(LanUtil.GetLanStr(220005), _titlename), OnReturnTips);

        }
        else if (type == TitleChangeType.Activate)
        {
            mgr.OpenSimpleTips(string.Format(LanUtil.GetLanStr(220007), name));
        }


        if (!_openClosePanel.IsOpened)
            return;
        if (!_titlePanel.IsOpened)
            return;

        // _curSubPanel must already have been set by a sub-tab selection before this runs.
        _curSubPanel.UpdateInfo(id);

        subTab.UpdateTitleStatus(id);
    }

    public void ClosePanel()
    {
        MainSceneUIManager mgr = SceneSingleton<MainSceneUIManager>.Instance;
        if (null != mgr)
        {
            mgr.ClosePanel(PanelType.TitleSystemPanel);
        }
    }

    #endregion


}
