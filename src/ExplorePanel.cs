/*
 * Drives the exploration activity's lobby panel. It shows the title, the remaining time and the
 * challenge count, a ranking list, and the heads of the characters picked for the run. Awake
 * subscribes to events from ExploreMgr, the panel's OpenClosePanel, the buttons and the rank
 * UIWrapContent, and OnDestroy removes most of them. Most refresh handlers return early while the
 * panel is not open, so updates that arrive while it is closed are dropped until OnOpenPanelStart
 * redraws everything. Changes to the character selection come through SelectCharacterMgr, but only
 * while the Register/UnRegister pair keeps that subscription live.
 */
using System.Collections.Generic;
using UnityEngine;

public class ExplorePanel : MonoBehaviour
{
    /// <summary>
    /// Cached ExploreRankItem components of the pooled rows, indexed by the wrap index that
    /// OnUpdateItem receives, not by rank.
    /// </summary>
    private List<ExploreRankItem> _rankList = new List<ExploreRankItem>();
    public UILabel challengeTimesLabel;
    public UILabel lessTimeLabel;
    public UILabel cannotChangeLabel;
    public UILabel titleLabel;
    public GameObject noRankData;
    public UIButton changeCharaBtn;
    public UIButton lastRoundBtn;
    public UIButton gameStartBtn;
    public UIButton continueBtn;
    public UIButton closeBtn;
    public UIButton previewBtn;
    public UIScrollView scrollView;
    public UIWrapContent wrapRank;
    /// <summary>
    /// Fixed slots for the chosen characters; a head whose CharacterId is 0 counts as an empty
    /// slot.
    /// </summary>
    public List<ExploreCharacterHead> selectCharacterList;
    public List<string> topSpecialTagSprString;
    public ExploreMapMinPanel mapMinPanel;
    private OpenClosePanel _openClosePanel;
    /// <summary>
    /// Tracks whether OnCharacterSelected is attached to SelectCharacterMgr, so Register and
    /// UnRegister never add or remove it twice.
    /// </summary>
    private bool _isRegisterSelectEvent;

    private void Awake()
    {
        // A missing binding is only logged in debug builds; execution continues, and a null button
        // here will fail at its EventDelegate.Add call below.
        if (challengeTimesLabel == null || lessTimeLabel == null || cannotChangeLabel == null ||
            changeCharaBtn == null || lastRoundBtn == null || gameStartBtn == null || noRankData == null ||
            closeBtn == null || previewBtn == null || mapMinPanel == null ||
            continueBtn == null || titleLabel == null)
        {
            if (Global.DEBUG)
                Debug.LogError("ExplorePanel component not bind!");
        }
        var exploreMgr = Singleton<GameManager>.Instance.ExploreMgr;
        exploreMgr.TickEvent += OnLessTimeUpdate;
        exploreMgr.OnRecieveBuyResultEvent += OnRecieveBuyResult;
        exploreMgr.OnRankListChangedEvent += SetRankList;
        exploreMgr.OnExploreInfoChangedEvent += SetInfo;
        exploreMgr.OnChallengeTimesChangedEvent += SetChallengeTime;
        exploreMgr.OnExploreSelectCharChangeEvent += OnExploreCharChange;
        exploreMgr.OnConfirmEnterMapEvnet += OnConfirmEnterMap;
        exploreMgr.OnTimeOutEvent += OnTimeOut;
        _openClosePanel = GetComponent<OpenClosePanel>();
        _openClosePanel.OnOpenStartEvent += OnOpenPanelStart;
        _openClosePanel.OnCloseStartEvent += OnCloseStart;
        
        EventDelegate.Add(lastRoundBtn.onClick, LastRoundOnClick);
        EventDelegate.Add(gameStartBtn.onClick, GameStart);
        EventDelegate.Add(continueBtn.onClick, Continue);
        EventDelegate.Add(changeCharaBtn.onClick, ChangeAcotr);
        EventDelegate.Add(previewBtn.onClick, OpenPreviewPanel);
        EventDelegate.Add(closeBtn.onClick, ClosePanel);
        
        // The head click handlers are wired once here and removed in OnDestroy.
        InitSelectCharacterHead();
        wrapRank.onInitializeItem += OnUpdateItem;
        wrapRank.OnInitItemList += OnInitItemList;
        wrapRank.OnAddItemEvent += OnAddItem;
    }

    private void OnDestroy()
    {
        if (_openClosePanel != null)
        {
            _openClosePanel.OnOpenStartEvent -= OnOpenPanelStart;
            _openClosePanel.OnCloseStartEvent -= OnCloseStart;
        }
        
        if (wrapRank != null)
        {
            wrapRank.onInitializeItem -= OnUpdateItem;
            wrapRank.OnInitItemList -= OnInitItemList;
            wrapRank.OnAddItemEvent -= OnAddItem;
        }
        
        // The GameManager instance is checked for null before unsubscribing, so teardown with no
        // manager skips the ExploreMgr handlers.
        GameManager gameMgr = Singleton<GameManager>.Instance;
        if (gameMgr != null)
        {
            gameMgr.ExploreMgr.TickEvent -= OnLessTimeUpdate;
            gameMgr.ExploreMgr.OnRecieveBuyResultEvent -= OnRecieveBuyResult;
            gameMgr.ExploreMgr.OnRankListChangedEvent -= SetRankList;
            gameMgr.ExploreMgr.OnExploreInfoChangedEvent -= SetInfo;
            gameMgr.ExploreMgr.OnChallengeTimesChangedEvent -= SetChallengeTime;
            gameMgr.ExploreMgr.OnExploreSelectCharChangeEvent -= OnExploreCharChange;
            gameMgr.ExploreMgr.OnConfirmEnterMapEvnet -= OnConfirmEnterMap;
            gameMgr.ExploreMgr.OnTimeOutEvent -= OnTimeOut;
        }
        
        if (selectCharacterList.Count > 0)
        {
            for (int i = 0; i < selectCharacterList.Count; i++)
            {
                var selectCharacter = selectCharacterList[i];
                selectCharacter.onClickHead -= OnCharacterHeadClick;
            }
        }
    }

    private void InitSelectCharacterHead()
    {
        for (int i = 0; i < selectCharacterList.Count; i++)
        {
            var selectCharacter = selectCharacterList[i];
            selectCharacter.onClickHead += OnCharacterHeadClick;
        }
    }

    #region 面板开关

    /// <summary>
    /// Runs as the panel starts opening. An exactly zero LessTime sends control to the time-out
    /// path instead of drawing the panel.
    /// </summary>
    private void OnOpenPanelStart(object param)
    {
        if (Singleton<GameManager>.Instance.ExploreMgr.LessTime == 0f)
        {
            OnTimeOut();
            return;
        }

        // A param equal to 1 marks a return from battle. Any other non-null param must be a boxed
        // int, or the cast throws.
        var form = param != null && (int) param == 1;
        if (form)
            ReturnFromBattle();
        else
        {
            // A normal open redraws everything, because refresh events that fired while the panel
            // was closed were ignored.
            mapMinPanel.UpdateMap();
            SetInfo();
            SetRankList();
            UpdateCharacterHead();
        }
    }

    private void OnExploreCharChange()
    {
        if (!_openClosePanel.IsOpened)
            return;

        UpdateCharacterHead();
    }

    /// <summary>
    /// Copies ExploreMgr.SelectCharList into the head slots by position and pads any extra slots
    /// with 0. For example, 4 heads and 2 selected ids give heads 0 and 1 those ids and clear heads
    /// 2 and 3. Ids beyond the number of heads are not shown.
    /// </summary>
    private void UpdateCharacterHead()
    {
        var gameMgr = Singleton<GameManager>.Instance;
        var mgr = gameMgr.ExploreMgr;
        List<int> selectCharList = mgr.SelectCharList;
        for (int i = 0; i < selectCharacterList.Count; i++)
        {
            var characterHead = selectCharacterList[i];
            int characterId = i < selectCharList.Count ? selectCharList[i] : 0;
            UpdateHead(characterHead, characterId);
        }
    }

    /// <summary>
    /// Id 0 clears the head. Any other id is looked up on MainPlayer to get its stage and growth
    /// level, so it must belong to a character the player owns.
    /// </summary>
    private static void UpdateHead(ExploreCharacterHead characterHead, int charId)
    {
        if (charId != 0)
        {
            MainPlayer player = Singleton<GameManager>.Instance.MainPlayer;
            Character character = player.GetCharacterById(charId);
            characterHead.UpdateHead(charId, character.Stage, character.GrowthLevel);
        }
        else
        {
            characterHead.UpdateHead(0, 0, 0);
        }
    }

    private void OnCloseStart()
    {
        // Detaches the selection listener so that a closed panel stops mirroring
        // SelectCharacterMgr changes.
        UnRegister();
    }

    #endregion

    private void SetInfo()
    {
        if (!_openClosePanel.IsOpened)
            return;

        var gameMgr = Singleton<GameManager>.Instance;
        var exploreMgr = gameMgr.ExploreMgr;
        // The fight state switches the layout: start and change buttons when idle, continue button
        // and the cannot-change label during a fight.
        bool isInFight = exploreMgr.IsInFight;
        int activityNameId = ExploreMgr.GetExploreSetting().ActivityName;
        titleLabel.text = LanUtil.GetLanStr(activityNameId);
        gameStartBtn.gameObject.SetActive(!isInFight);
        continueBtn.gameObject.SetActive(isInFight);
        cannotChangeLabel.gameObject.SetActive(isInFight);
        changeCharaBtn.gameObject.SetActive(!isInFight);
        // The last-round button appears only when idle and when a previous lineup exists.
        bool hasLastRound = !isInFight && exploreMgr.GetLastRoundActorList().Count > 0;
        lastRoundBtn.gameObject.SetActive(hasLastRound);
        // Time and challenge count are refreshed here too, so one SetInfo call brings the whole
        // header up to date.
        SetLessTime();
        SetChallengeTime();
    }

    private void SetRankList()
    {
        if (!_openClosePanel.IsOpened)
            return;

        var gameMgr = Singleton<GameManager>.Instance;
        var exploreMgr = gameMgr.ExploreMgr;
        List<ExploreRankBean> rankList = exploreMgr.RankList;
        noRankData.SetActive(rankList.Count == 0);
        // MaxIndex is the last valid data index, so 10 entries give 9 and an empty list gives -1
        // with noRankData shown. When the count is unchanged, MaxIndex keeps its value and the
        // rows are redrawn through ForceUpdateItemList instead.
        if (wrapRank.MaxIndex == rankList.Count - 1)
            wrapRank.ForceUpdateItemList();
        else
            wrapRank.MaxIndex = rankList.Count - 1;
    }

    private void SetChallengeTime()
    {
        if (!_openClosePanel.IsOpened)
            return;

        var gameMgr = Singleton<GameManager>.Instance;
        var exploreMgr = gameMgr.ExploreMgr;
        // Localized format string 101665 takes the current challenge count as its argument.
        challengeTimesLabel.text = string.Format(LanUtil.GetLanStr(101665), exploreMgr.ChallengeTimes);
    }
    #region Callbacks

    /// <summary>
    /// A click on a head removes that character.
    /// </summary>
    private void OnCharacterHeadClick(int charId)
    {
        if (!_openClosePanel.IsOpened)
            return;

        var gameMgr = Singleton<GameManager>.Instance;
        // Register comes before UnselectCharacter, so any SelectCharacterChangedEvent raised by
        // the unselect reaches OnCharacterSelected, which updates ExploreMgr and clears the head.
        Register();
        gameMgr.SelectCharacterMgr.UnselectCharacter(charId);
    }

    /// <summary>
    /// Binds one pooled row. realIndex picks the rank entry and wrapIndex picks the cached row
    /// view, so _rankList must already have been filled by OnInitItemList and OnAddItem. The shown
    /// rank is 1-based: realIndex 0 is shown as 1.
    /// </summary>
    private void OnUpdateItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (!_openClosePanel.IsOpened)
            return;

        var gameMgr = Singleton<GameManager>.Instance;
        var exploreMgr = gameMgr.ExploreMgr;
        List<ExploreRankBean> rankList = exploreMgr.RankList;
        ExploreRankBean bean = rankList[realIndex];
        _rankList[wrapIndex].SetInfo(bean, realIndex+1);
    }

    /// <summary>
    /// Rebuilds the cache in ItemList order, so the position in _rankList matches the wrap index of
    /// each row.
    /// </summary>
    private void OnInitItemList()
    {
        _rankList.Clear();
        List<Transform> itemList = wrapRank.ItemList;
        for (int i = 0; i < itemList.Count; i++)
        {
            Transform item = itemList[i];
            var exploreRankItem = item.GetComponent<ExploreRankItem>();
            _rankList.Add(exploreRankItem);
        }
    }

    /// <summary>
    /// Rows that the wrap content creates later are appended, which keeps the list and the wrap
    /// indices in step.
    /// </summary>
    private void OnAddItem(Transform item)
    {
        var exploreRankItem = item.GetComponent<ExploreRankItem>();
        _rankList.Add(exploreRankItem);
    }

    #endregion

    private void OnLessTimeUpdate()
    {
        if (!_openClosePanel.IsOpened)
            return;

        SetLessTime();
    }

    private void SetLessTime()
    {
        var gameMgr = Singleton<GameManager>.Instance;
        var mgr = gameMgr.ExploreMgr;
        float lessTime = mgr.LessTime;
        // Fractional seconds are dropped before formatting, so 59.8 shows as 59.
        lessTimeLabel.text = string.Format(LanUtil.GetLanStr(101666), ((int) lessTime).FormatPassedTime2());
    }

    /// <summary>
    /// A current selection would be replaced, so the player must confirm first. With nothing
    /// selected, the last lineup is applied at once.
    /// </summary>
    private void LastRoundOnClick()
    {
        var gameMgr = Singleton<GameManager>.Instance;
        var mgr = gameMgr.ExploreMgr;
        if (mgr.SelectCharList.Count > 0)
        {
            Singleton<AlertMgr>.Instance.OpenYesOrNoPanel(LanUtil.GetLanStr(101667), ChangedCallBack);
        }
        else
        {
            OnChangedToLastRound();
        }
    }

    private void ChangedCallBack(bool yesOrNo)
    {
        if (!yesOrNo) return;
        OnChangedToLastRound();
    }

    /// <summary>
    /// Closes an open character select panel first, then loads the last-round actors into
    /// SelectCharacterMgr, then tells ExploreMgr to adopt that list.
    /// </summary>
    private void OnChangedToLastRound()
    {
        var uiMgr = Singleton<UIManager>.Instance;
        if (uiMgr.IsPanelOpend(PanelType.CharacterSelectPanel))
        {
            uiMgr.ClosePanel(PanelType.CharacterSelectPanel, false);
        }

        var gameMgr = Singleton<GameManager>.Instance;
        var mgr = gameMgr.ExploreMgr;
        gameMgr.SelectCharacterMgr.ReSetSelectCharacters(mgr.GetLastRoundActorList(), true);
        mgr.UseLastRoundActorList();
    }

    private void Register()
    {
        if (_isRegisterSelectEvent)
            return;
        
        var gameMgr = Singleton<GameManager>.Instance;
        var mgr = gameMgr.SelectCharacterMgr;
        mgr.SelectCharacterChangedEvent += OnCharacterSelected;
        _isRegisterSelectEvent = true;
    }

    private void UnRegister()
    {
        if (!_isRegisterSelectEvent)
            return;
        
        var gameMgr = Singleton<GameManager>.Instance;
        var mgr = gameMgr.SelectCharacterMgr;
        mgr.SelectCharacterChangedEvent -= OnCharacterSelected;
        _isRegisterSelectEvent = false;
    }

    #region 按钮组件

    /// <summary>
    /// After a battle, control goes straight to the map panel: a won battle enters with AutoNext,
    /// and any other outcome enters with Formal. This lobby panel is passed to the map panel and
    /// then closes itself.
    /// </summary>
    private void ReturnFromBattle()
    {
        if (!_openClosePanel.IsOpened) return;
        var bound = MapEntranceType.Formal;
        var gameMgr = Singleton<GameManager>.Instance;
        if (gameMgr.ExploreMgr.IsBattleSuccess)
        {
            bound = MapEntranceType.AutoNext;
        }
        Singleton<UIManager>.Instance.OpenPanel(PanelType.ExploreMapPanel, false, bound,_openClosePanel);
        _openClosePanel.ClosePanel();
    }

    /// <summary>
    /// Resumes the run in progress by opening the map with the Formal entrance and passing this
    /// panel along, then closes the lobby.
    /// </summary>
    private void Continue()
    {
        Singleton<UIManager>.Instance.OpenPanel(PanelType.ExploreMapPanel, false, MapEntranceType.Formal,
            _openClosePanel);
        _openClosePanel.ClosePanel();
    }

    private void GameStart()
    {
        var gameMgr = Singleton<GameManager>.Instance;
        var mgr = gameMgr.ExploreMgr;
        // Each blocking result shows its own tip. Any result not listed here counts as allowed and
        // asks for confirmation before entering.
        ExploreMgr.ExploreEnterMapResult result = mgr.CanEnterMap();
        if (result == ExploreMgr.ExploreEnterMapResult.InvalidTime)
        {
            Singleton<AlertMgr>.Instance.OpenSimpleTips(LanUtil.GetLanStr(101502), null);
        }
        else if (result == ExploreMgr.ExploreEnterMapResult.NotEnoughChar)
        {
            Singleton<AlertMgr>.Instance.OpenSimpleTips(LanUtil.GetLanStr(101668), null);
        }
        else if (result == ExploreMgr.ExploreEnterMapResult.ExchangeTimeOut)
        {
            Singleton<AlertMgr>.Instance.OpenSimpleTips(LanUtil.GetLanStr(101669), null);
        }
        else if (result == ExploreMgr.ExploreEnterMapResult.NoTimes)
        {
            // The price of the next purchase is read at position BoughtTimes. For example, with 2
            // purchases made, timesList[2] is shown. BoughtTimes must be below the list length, or
            // the indexing throws.
            List<int> timesList = mgr.GetBuyTimesList();
            int buyTimes = timesList[mgr.BoughtTimes];
            string hint = string.Format(LanUtil.GetLanStr(101670), buyTimes);
            Singleton<AlertMgr>.Instance.OpenYesOrNoPanel(hint, OnBuyTimes);
        }
        else
        {
            Singleton<AlertMgr>.Instance.OpenYesOrNoPanel(LanUtil.GetLanStr(101671), OnConfirmEnter);
        }
    }

    /// <summary>
    /// Confirmation only sends the request; the outcome comes back through OnConfirmEnterMapEvnet
    /// to OnConfirmEnterMap.
    /// </summary>
    private void OnConfirmEnter(bool yesOrNo)
    {
        if (yesOrNo)
        {
            var gameMgr = Singleton<GameManager>.Instance;
            gameMgr.ExploreMgr.ConfirmEnterMap();
        }
    }

    /// <summary>
    /// On success the map panel opens with the Formal entrance and no opener is passed. On failure
    /// the lobby stays open and tip 101672 is shown.
    /// </summary>
    private void OnConfirmEnterMap(bool isSuccess)
    {
        if (!_openClosePanel.IsOpened) return;
        if (isSuccess)
        {
            Singleton<UIManager>.Instance.OpenPanel(PanelType.ExploreMapPanel, false, MapEntranceType.Formal);
            _openClosePanel.ClosePanel();
        }
        else
        {
            Singleton<AlertMgr>.Instance.OpenSimpleTips(LanUtil.GetLanStr(101672), null);
        }
    }

    /// <summary>
    /// Works as a toggle: if the character select panel is open, it closes; otherwise it opens.
    /// </summary>
    private void ChangeAcotr()
    {
        var uiMgr = Singleton<UIManager>.Instance;
        var gameMgr = Singleton<GameManager>.Instance;
        var charMgr = gameMgr.SelectCharacterMgr;
        if (uiMgr.IsPanelOpend(PanelType.CharacterSelectPanel))
        {
            uiMgr.ClosePanel(PanelType.CharacterSelectPanel, false);
        }
        else
        {
            // The selection listener is attached before the select panel opens, so picks made
            // there update this panel.
            Register();
            // An existing lineup is loaded into SelectCharacterMgr so the select panel starts from
            // the current choices.
            if (gameMgr.ExploreMgr.SelectCharList.Count != 0)
                charMgr.ReSetSelectCharacters(gameMgr.ExploreMgr.SelectCharList, false);
            // Both the formation limit and the unit limit are 9 for exploration.
            int formationLimit = 9;
            int unitLimit = 9;
            charMgr.Init(SelectCharacterShowType.ShowUnlockHideUsedLimit, gameMgr.ExploreMgr.SelectCharList, null, true,
                false, formationLimit,unitLimit);
            uiMgr.OpenPanel(PanelType.CharacterSelectPanel);
        }
    }

    private void OpenPreviewPanel()
    {
        // Preview opens the map without passing this panel as its opener, unlike Continue and
        // ReturnFromBattle.
        Singleton<UIManager>.Instance.OpenPanel(PanelType.ExploreMapPanel, false, MapEntranceType.Preview);
        _openClosePanel.ClosePanel();
    }

    private void ClosePanel()
    {
        var mainUIMgr = SceneSingleton<MainSceneUIManager>.Instance;
        if (mainUIMgr != null)
            mainUIMgr.ClosePanel(PanelType.ExplorePanel);
    }

    #endregion

    #region 选择面板回调

    /// <summary>
    /// Keeps ExploreMgr's list and the head slots in step. Select adds to both, and any other state
    /// removes from both.
    /// </summary>
    private void OnCharacterSelected(int charId, SelectState state)
    {
        if (!_openClosePanel.IsOpened)
            return;

        var gameMgr = Singleton<GameManager>.Instance;
        var mgr = gameMgr.ExploreMgr;
        if (state == SelectState.Select)
        {
            mgr.AddCharacter(charId);
            AddCharacterHead(charId);
        }
        else
        {
            mgr.RemoveCharacter(charId);
            RemoveCharacterHead(charId);
        }
    }

    /// <summary>
    /// Fills the first empty slot. If every slot is taken, the head is not shown even though
    /// ExploreMgr has already added the character.
    /// </summary>
    private void AddCharacterHead(int characterId)
    {
        foreach (var item in selectCharacterList)
        {
            if (item.CharacterId == 0)
            {
                MainPlayer player = Singleton<GameManager>.Instance.MainPlayer;
                Character character = player.GetCharacterById(characterId);
                item.UpdateHead(characterId, character.Stage, character.GrowthLevel);
                break;
            }
        }
    }

    /// <summary>
    /// Clears only the first head showing this id.
    /// </summary>
    private void RemoveCharacterHead(int characterId)
    {
        foreach (var item in selectCharacterList)
        {
            if (item.CharacterId == characterId)
            {
                item.UpdateHead(0, 0, 0);
                break;
            }
        }
    }

    #endregion

    #region 购买挑战次数

    /// <summary>
    /// Handles the buy prompt. Time-out and lack of money are reported at once. Other results show
    /// nothing here, and the server's answer arrives later through OnRecieveBuyResult.
    /// </summary>
    private void OnBuyTimes(bool yesOrNo)
    {
        if (yesOrNo)
        {
            var gameMgr = Singleton<GameManager>.Instance;
            var mgr = gameMgr.ExploreMgr;
            ExploreMgr.ExploreExchangeResult result = mgr.ReqBuyChallengeTimes();
            if (result == ExploreMgr.ExploreExchangeResult.ExchangeTimeOut)
            {
                Singleton<AlertMgr>.Instance.OpenSimpleTips(LanUtil.GetLanStr(101669), null);
            }
            else if (result == ExploreMgr.ExploreExchangeResult.MoneyNotEnough)
            {
                Singleton<AlertMgr>.Instance.OpenSimpleTips(LanUtil.GetLanStr(101493), null);
            }
        }
    }

    private void OnRecieveBuyResult(bool result)
    {
        if (!_openClosePanel.IsOpened)
            return;

        if (result)
        {
            var gameMgr = Singleton<GameManager>.Instance;
            var mgr = gameMgr.ExploreMgr;
            // Purchases left = number of price tiers minus purchases made; for example, 5 tiers
            // with 2 bought gives 3.
            int times = mgr.GetBuyTimesList().Count - mgr.BoughtTimes;
            string content = string.Format(LanUtil.GetLanStr(101674), times);
            Singleton<AlertMgr>.Instance.OpenSimpleTips(content, null);
            SetChallengeTime();
        }
        else
        {
            Singleton<AlertMgr>.Instance.OpenSimpleTips(LanUtil.GetLanStr(101750), null);
        }
    }
    #endregion

    #region 超时退出
    /// <summary>
    /// The time-out is ignored while a battle is running, so an active fight is not interrupted.
    /// Otherwise the lobby closes through the main scene UI manager and tip 101664 is shown.
    /// </summary>
    private void OnTimeOut()
    {
        if (!_openClosePanel.IsOpened || Singleton<GameManager>.Instance.ExploreMgr.IsInBattle)
            return;
        var mainUIMgr = SceneSingleton<MainSceneUIManager>.Instance;
        if (mainUIMgr != null)
            mainUIMgr.ClosePanel(PanelType.ExplorePanel);
        Singleton<AlertMgr>.Instance.OpenSimpleTips(LanUtil.GetLanStr(101664), null);
    }
    #endregion
}
