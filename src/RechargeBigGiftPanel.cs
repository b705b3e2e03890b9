/*
 * Shows the recharge gift panel. On open it picks a default campaign group from two camp managers,
 * drives a main tab, a sub tab and one matching sub panel, and plays a reward sequence when reward
 * items arrive. Control runs from the open event to InitMainTab and mainTab.Init. The tabs' select
 * events then lead to subTab.Init and UpdateCurSubPanel, which records the shown main and sub
 * group. Manager events are ignored while the panel is not opened, and camp value changes apply
 * only when they match the recorded groups. Reward display first steps through
 * CampMgr.ShowCharacters on a timer, then opens the reward panel.
 */
using UnityEngine;

public class RechargeBigGiftPanel : MonoBehaviour
{
    public CampBasePanel[] campSubPanelList;
    public CampMainTab mainTab;
    public CampSubTab subTab;
    public UIButton closeBtn;
    private CampBasePanel _curSubPanel;
    private OpenClosePanel _openClosePanel;
    /// <summary>
    /// Pending timer that moves the character sequence on; it is cancelled before a new one is set,
    /// so only one runs at a time.
    /// </summary>
    private TimerEvent _characterShowTimer;
    private int _characterShowIndex;
    private RewardPanel _rewardPanel;
    /// <summary>
    /// Main and sub group last passed to UpdateCurSubPanel; camp value changes for any other pair
    /// of groups are dropped.
    /// </summary>
    private int _curMainGroup;
    private int _curSubGroup;
    private CampEntranceType _entranceType;
    /// <summary>
    /// Seconds each character stays on screen. With the default 3 and two characters, the reward
    /// panel follows after about 6 seconds.
    /// </summary>
    public float characterShowTime = 3;
    void Awake()
    {
        if (mainTab == null || subTab == null || closeBtn == null)
        {
            if (Global.DEBUG)
            {
                Debug.LogError("RechargeBigGiftPanel component not bind!");
            }
        }
        _openClosePanel = GetComponent<OpenClosePanel>();
        _openClosePanel.OnOpenStartEvent += OnPanelOpenStart;
        mainTab.SelectEvent += OnSelectMainTab;
        subTab.SelectEvent += OnSelectSubTab;
        var gameManager = Singleton<GameManager>.Instance;
        var campMgr = gameManager.CampMgr;
        var campSpecialMgr = gameManager.CampSpecialMgr;
        // Only CampMgr reports single activity changes, handled by OnActivityChange; its other
        // events share handlers with CampSpecialMgr.
        campMgr.OnActivitiesChangeEvent += OnActivitiesRefresh;
        campMgr.OnActivityRewardItemsEvent += OnActivityRewardItems;
        campMgr.SingleCampVoChangedEvent += OnSingleCampVoChanged;
        campMgr.OnActivityChangeEvent += OnActivityChange;

        // CampSpecialMgr's value changes go to the CampVoExtend handler, which applies the same
        // group filter as the CampMgr one.
        campSpecialMgr.OnActivityRewardItemsEvent += OnActivityRewardItems;
        campSpecialMgr.SingleCampVoChangedEvent += OnSingleCampVoChangedSpecial;
        campSpecialMgr.OnActivitiesChangeEvent += OnActivitiesRefresh;
        EventDelegate.Add(closeBtn.onClick, ClosePanel);
    }

    void OnDestroy()
    {
        _rewardPanel = null;
        if (_openClosePanel != null)
        {
            _openClosePanel.OnOpenStartEvent -= OnPanelOpenStart;
        }
        mainTab.SelectEvent -= OnSelectMainTab;
        subTab.SelectEvent -= OnSelectSubTab;
        var gameManager = Singleton<GameManager>.Instance;
        // The singleton can already be gone during teardown, so unsubscribing from the managers is
        // skipped then.
        if (gameManager != null)
        {
            gameManager.CampMgr.OnActivitiesChangeEvent -= OnActivitiesRefresh;
            gameManager.CampMgr.OnActivityRewardItemsEvent -= OnActivityRewardItems;
            gameManager.CampMgr.SingleCampVoChangedEvent -= OnSingleCampVoChanged;
            gameManager.CampMgr.OnActivityChangeEvent -= OnActivityChange;

            gameManager.CampSpecialMgr.OnActivityRewardItemsEvent -= OnActivityRewardItems;
            gameManager.CampSpecialMgr.SingleCampVoChangedEvent -= OnSingleCampVoChangedSpecial;
            gameManager.CampSpecialMgr.OnActivitiesChangeEvent -= OnActivitiesRefresh;
        }
    }

    void OnPanelOpenStart(object param)
    {
        // The entrance type is set before InitMainTab, which passes it to both managers and to the
        // main tab.
        _entranceType = CampEntranceType.rechargeBigGift;
        InitMainTab();
    }

    private void InitMainTab()
    {
        var gameManager = Singleton<GameManager>.Instance;
        var campMgr = gameManager.CampMgr;
        var campSpecialMgr = gameManager.CampSpecialMgr;
        // A nonzero group from CampMgr is kept unless it has nothing to claim and the special
        // manager offers a group that does; a zero result falls through to the special manager.
        // Example: CampMgr gives 5 with nothing to claim and CampSpecialMgr gives 12 with a
        // reward, so the tab opens on 12.
        int defaultMainGroup = campMgr.GetDefaultMainGroupExtend(_entranceType);
        if (defaultMainGroup != 0)
        {
            MainCamp defaultMainCampGroup = campMgr.GetMainCampByType((CampType)defaultMainGroup);
            if (!campMgr.CanGetReward(defaultMainCampGroup))
            {
                int defaultMainGroupExtend = campSpecialMgr.GetDefaultMainGroupExtend(_entranceType);
                MainCampExtend mainCampGroupExtend = campSpecialMgr.GetMainCampByType((CampTypeExtend)defaultMainGroupExtend);
                if (mainCampGroupExtend != null && campSpecialMgr.CanGetReward(mainCampGroupExtend))
                {
                    defaultMainGroup = defaultMainGroupExtend;
                }
            }
        }
        else
        {
            defaultMainGroup = campSpecialMgr.GetDefaultMainGroupExtend(_entranceType);
        }
        // With no group from either manager there is nothing to show, so the panel closes instead
        // of initialising the tab.
        if (defaultMainGroup == 0)
        {
            ClosePanel();
            return;
        }
        mainTab.Init(defaultMainGroup, _entranceType, false, true);
    }

    void OnOverCloseFinshed()
    {
        _openClosePanel.Close(false);
    }

    void OnActivitiesRefresh()
    {
        if (!_openClosePanel.IsOpened)
        {
            return;
        }
        // Rerunning the default selection lets the tab follow campaigns that appear or end while
        // the panel is open.
        InitMainTab();
    }

    void OnSingleCampVoChanged(CampVo campVo)
    {
        if (!_openClosePanel.IsOpened)
        {
            return;
        }
        // Values for other groups are ignored, so the open sub panel and the reward marks only
        // change for the campaign on screen.
        if (campVo.MainGroup != _curMainGroup || campVo.SubGroup != _curSubGroup)
        {
            return;
        }
        _curSubPanel.UpdateInfo(campVo);
        mainTab.UpdateRewardState();
        subTab.UpdateRewardState();
    }

    void OnSingleCampVoChangedSpecial(CampVoExtend campVo)
    {
        if (!_openClosePanel.IsOpened)
        {
            return;
        }
        if (campVo.MainGroup != _curMainGroup || campVo.SubGroup != _curSubGroup)
        {
            return;
        }
        _curSubPanel.UpdateInfo(campVo);
        mainTab.UpdateRewardState();
        subTab.UpdateRewardState();
    }

    void OnActivityChange(CampType type)
    {
        if (!_openClosePanel.IsOpened)
        {
            return;
        }
        // Only the three recharge campaign types are handled. If the campaign still exists, its
        // sub tab is rebuilt without a reset; otherwise the whole main tab selection is redone.
        if(type!=CampType.NewRechargeFirstDay&&type!=CampType.NewRechargeDay&&type!=CampType.NewRechargeWeek)
        {
            return;
        }
        var campMgr = Singleton<GameManager>.Instance.CampMgr;
        MainCamp mainCamp = campMgr.GetMainCampByType(type);
        if (mainCamp != null)
        {
            subTab.Init(mainCamp.group, false);
        }
        else
        {
            InitMainTab();
        }
    }

    void OnActivityRewardItems()
    {
        if (!_openClosePanel.IsOpened)
        {
            return;
        }
        // A running sequence is cut off, so a new reward batch always starts from the first
        // character.
        if (_characterShowTimer != null)
        {
            _characterShowTimer.Cancel();
            _characterShowTimer = null;
        }
        // The character list is read from CampMgr whichever manager raised the event.
        var campMgr = Singleton<GameManager>.Instance.CampMgr;
        var showCharacters = campMgr.ShowCharacters;
        if (showCharacters.Count > 0)
        {
            ShowCharacterItem(0);
        }
        else
        {
            ShowAllReward();
        }
    }

    void ShowCharacterItem(int index)
    {
        // The index is stored so OnNextCharacterShow knows which character comes next.
        _characterShowIndex = index;
        var campMgr = Singleton<GameManager>.Instance.CampMgr;
        var showCharacters = campMgr.ShowCharacters;
        SoulPieceInfo soulPieceInfo = showCharacters[index];
        UIManager uiManager = Singleton<UIManager>.Instance;
        uiManager.OpenPanel(PanelType.CharacterShowingPanel, false, soulPieceInfo, null);
        if (_characterShowTimer != null)
        {
            _characterShowTimer.Cancel();
            _characterShowTimer = null;
        }
        // After characterShowTime seconds, counted with TimeType.Unscaled, OnNextCharacterShow
        // closes this character and moves on.
        _characterShowTimer = Singleton<TimerEventMgr>.Instance.Add(characterShowTime, OnNextCharacterShow, TimeType.Unscaled);
    }

    void ShowAllReward()
    {
        UIManager uiManeger = Singleton<UIManager>.Instance;
        // Reward items are set only when the reward panel opened; its RewardPanel component is
        // looked up once and kept in _rewardPanel.
        if (uiManeger.OpenPanel(PanelType.RewardPanel, false, null, null))
        {
            if (_rewardPanel == null)
            {
                OpenClosePanel rewardPanelObj = uiManeger.GetPanel(PanelType.RewardPanel);
                if (rewardPanelObj != null)
                {
                    _rewardPanel = rewardPanelObj.GetComponent<RewardPanel>();
                }
            }
            var campMgr = Singleton<GameManager>.Instance.CampMgr;
            _rewardPanel.UpdateReward(campMgr.RewardItems,null,null,false);
        }
    }

    void OnNextCharacterShow()
    {
        if (_characterShowTimer != null)
        {
            _characterShowTimer.Cancel();
            _characterShowTimer = null;
        }
        UIManager uiManeger = Singleton<UIManager>.Instance;
        uiManeger.ClosePanel(PanelType.CharacterShowingPanel, false);
        var campMgr = Singleton<GameManager>.Instance.CampMgr;
        var showCharacters = campMgr.ShowCharacters;
        // The last index ends the sequence with the reward panel. Example: with three characters,
        // index 2 leads to ShowAllReward, while indices 0 and 1 lead to the next character.
        if (_characterShowIndex == showCharacters.Count - 1)
        {
            ShowAllReward();
        }
        else
        {
            ShowCharacterItem(_characterShowIndex + 1);
        }
    }

    void OnSelectMainTab(int mainGroup, bool isResetSubTab)
    {
        if (!_openClosePanel.IsOpened)
        {
            return;
        }
        // The sub tab is rebuilt for the chosen main group; its select event leads on to
        // UpdateCurSubPanel.
        subTab.Init(mainGroup, isResetSubTab);
    }

    void OnSelectSubTab(int mainGroup, int subGroup, CampSubPanelType panelType)
    {
        if (!_openClosePanel.IsOpened)
        {
            return;
        }
        UpdateCurSubPanel(mainGroup, subGroup, panelType);
    }

    void UpdateCurSubPanel(int mainGroup, int subGroup, CampSubPanelType panelType)
    {
        // Groups are recorded first, so later value changes are matched against the new selection.
        _curMainGroup = mainGroup;
        _curSubGroup = subGroup;
        if (_curSubPanel != null)
        {
            _curSubPanel.ClosePanel();
        }
        CampBasePanel updatePanel = null;
        // The list is scanned in full, so if two panels share a type the last one wins.
        for (int i = 0; i < campSubPanelList.Length; i++)
        {
            var chd = campSubPanelList[i];
            if (chd.SubPanelType == panelType)
            {
                updatePanel = chd;
            }
        }
        if (updatePanel != null)
        {
            _curSubPanel = updatePanel;
            _curSubPanel.OpenPanel();
            _curSubPanel.Init(mainGroup, subGroup);
        }
        else if (Global.DEBUG)
        {
            Debug.LogWarning(string.Format("Can't find campSubPanelType:{0}", panelType));
        }
    }

    void ClosePanel()
    {
        // Closing goes through the scene UI manager and does nothing when there is no such manager
        // in the scene.
        MainSceneUIManager mainSceneManager = SceneSingleton<MainSceneUIManager>.Instance;
        if (mainSceneManager != null)
        {
            mainSceneManager.ClosePanel(PanelType.RechargeBigGiftPanel);
        }
    }
}
