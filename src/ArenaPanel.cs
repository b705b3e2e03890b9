/*
 * Drives the arena panel: own rank and attempts, three opponent cards, cooldown and cost controls,
 * rank rewards, settlement countdown and a win-count treasure box. Start checks the bindings and
 * then subscribes to OpenClosePanel open/close, a set of ArenaMgr events, player attribute changes
 * and system errors, and hooks every opponent card; OnDestroy removes the same handlers. Opening
 * the panel calls ArenaMgr.EnterArena and then pulls self info, opponents, countdown and treasure
 * from ArenaMgr; closing calls ExitArena. Most handlers return while the panel is not opened, so
 * the open-time refresh is what brings the view in sync. Clicking a card runs CheckCanStartBattle
 * and either shows a tip or purchase prompt or selects the opponent. ArenaMgr's current-opponent
 * event then prepares the battle and opens MulitipleBattlePanel.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// 知己风暴面板
/// </summary>
[RequireComponent(typeof(OpenClosePanel))]
public class ArenaPanel : MonoBehaviour
{
    /// <summary>
    /// Start requires exactly three cards. Card i shows entry i of ArenaMgr.CurOpponetList.
    /// </summary>
    public List<ArenaOpponent> oppents;                   //挑战目标       
    public UILabel selfRank;                              //自排名
    public UILabel selfBestRank;                          //最好排名
    public UILabel selfAbility;                           //自己的战力
    public UILabel onceCleanCd;                           //清除冷却（一次）
    public UILabel chanceOfAll;                           //挑战次数
    public UIButton cleanCdButton;                        //清除冷却的按钮
    /// <summary>
    /// Shown only while the fight cooldown is above zero; both OnUpdateFightCd and
    /// SetCleanCdButtonState toggle it.
    /// </summary>
    public GameObject cdShow;                             //cd显示块，没有冷却的时候不显示
    public UILabel cdLabel;                               //时间显示
    public UISprite soulIcon;                             //替换价格的图标
    public UILabel submitButtonName;                      //替换价格
    public UILabel rankRewardSoulLabel;                   //排名奖励（灵魂）
    public UILabel rankRewardArenaPointLabel;             //排名奖励（竞技场积分）
    public UILabel arenaSettleCountDownLabel;             //竞技场结算倒计时时间
    public UISprite treasureBox;  //宝箱进度条
    public UILabel treasureRatioLabel; //宝箱奖励比

    public UIButton treasureBtn;  //宝箱按钮
    /// <summary>
    /// Executed in OnArenaReward before the reward panel is opened.
    /// </summary>
    public EventDelegate onGetTimesReward = new EventDelegate();

    /// <summary>
    /// Assigned only when Start passes its binding check; OnDestroy tests it for null before
    /// unsubscribing.
    /// </summary>
    private OpenClosePanel _openClosePanel;

    void Start()
    {
        // If any binding is missing or the card count is not 3, nothing is subscribed and the
        // panel never reacts to arena events.
        if (oppents.Count != 3 || selfRank == null || selfAbility == null || onceCleanCd == null ||
            chanceOfAll == null || cleanCdButton == null || soulIcon == null || submitButtonName == null ||
            selfBestRank == null || rankRewardSoulLabel == null || rankRewardArenaPointLabel == null ||
            arenaSettleCountDownLabel == null || treasureBox == null || treasureRatioLabel == null || treasureBtn == null)
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning("ArenaPanel init miss!");
            }
            return;
        }
        _openClosePanel = GetComponent<OpenClosePanel>();
        _openClosePanel.OnOpenStartEvent += OnPanelStartOpen;
        _openClosePanel.OnCloseStartEvent += OnPanelStartClose;

        GameManager gameMgr = Singleton<GameManager>.Instance;
        ArenaMgr arenaMgr = gameMgr.ArenaMgr;
        // Each subscription here has a matching removal in OnDestroy; any new one needs the same
        // pairing.
        arenaMgr.OnArenaInfoChangedEvent += OnRefreshArenaPanel;
        arenaMgr.OnArenaCdUpdateEvent += OnUpdateFightCd;
        arenaMgr.OnFightCharacterChangedEvent += OnFightCharacterChanged;
        arenaMgr.OnCurOpponentChangedEvent += OnCurOpponentChanged;
        arenaMgr.OnArenaSettleTickEvent += OnArenaSettleTick;
        arenaMgr.OnWinTimesChangedEvent += OnWinTimesChanged;
        arenaMgr.OnArenaRewardEvent += OnArenaReward;
        arenaMgr.OnAddTimesDiscountChangedEvent += OnAddTimesDiscountChanged;

        gameMgr.MainPlayer.OnPlayerAttributeChangedEvent += OnPlayerAttributeChanged;
        gameMgr.ErrorMgr.OnErrorEvent += OnSystemError;

        EventDelegate.Add(treasureBtn.onClick, OnTreasureClick);

        // This only wires card clicks; the cards receive data when the panel opens.
        InitOppentList();
    }

    void OnDestroy()
    {
        GameManager gameMgr = Singleton<GameManager>.Instance;
        // When the GameManager singleton is already gone, no handler is removed.
        if (gameMgr == null)
        {
            return;
        }
        ArenaMgr arenaMgr = gameMgr.ArenaMgr;
        arenaMgr.OnArenaInfoChangedEvent -= OnRefreshArenaPanel;
        arenaMgr.OnArenaCdUpdateEvent -= OnUpdateFightCd;
        arenaMgr.OnFightCharacterChangedEvent -= OnFightCharacterChanged;
        arenaMgr.OnCurOpponentChangedEvent -= OnCurOpponentChanged;
        arenaMgr.OnArenaSettleTickEvent -= OnArenaSettleTick;
        arenaMgr.OnWinTimesChangedEvent -= OnWinTimesChanged;
        arenaMgr.OnArenaRewardEvent -= OnArenaReward;
        arenaMgr.OnAddTimesDiscountChangedEvent -= OnAddTimesDiscountChanged;

        gameMgr.MainPlayer.OnPlayerAttributeChangedEvent -= OnPlayerAttributeChanged;

        gameMgr.ErrorMgr.OnErrorEvent -= OnSystemError;
        // It is null when Start returned early, in which case there is nothing to remove.
        if (_openClosePanel != null)
        {
            _openClosePanel.OnOpenStartEvent -= OnPanelStartOpen;
            _openClosePanel.OnCloseStartEvent -= OnPanelStartClose;
        }
    }

    private void InitOppentList()
    {
        for (int i = 0; i < oppents.Count; i++)
        {
            ArenaOpponent opponent = oppents[i];
            // Each card's selection ends up in OnOpponetHeadButtonClick with the opponent's player
            // id.
            opponent.OnSelectOpponent += OnOpponetHeadButtonClick;
        }
    }

    private void OnPanelStartOpen(object param)
    {
        MainSceneUIManager.SetCurSystem(SystemType.Arena);
        ArenaMgr arenaMgr = Singleton<GameManager>.Instance.ArenaMgr;
        // EnterArena runs before the refresh calls below, which read SelfArenaInfo and
        // CurOpponetList from ArenaMgr.
        arenaMgr.EnterArena();

        //刷新自身状态
        OnRefreshArenaPanel(ArenaMgr.ArenaInfoType.Base);

        //刷新对手状态
        OnRefreshArenaPanel(ArenaMgr.ArenaInfoType.OpponentList);

        // Unlike most handlers, this one checks activeInHierarchy rather than IsOpened.
        OnArenaSettleTick();

        UpdateTreasure();
    }

    void OnPanelStartClose()
    {
        Singleton<GameManager>.Instance.ArenaMgr.ExitArena();
    }

    private void OnSystemError(SystemType systemType, int errorType, int errorId)
    {
        // Errors are ignored unless the panel is active, the system is Arena and errorType is 0;
        // error ids not listed in the switch do nothing.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        if (systemType != SystemType.Arena)
        {
            return;
        }
        AlertMgr alertMgr = Singleton<AlertMgr>.Instance;
        ArenaMgr arenaMgr = Singleton<GameManager>.Instance.ArenaMgr;

        if (errorType == 0)
        {
            switch (errorId)
            {
                case (int)ArenaMgr.ArenaFailType.ExceedMaxCount:
                    // This shows the same purchase prompt as the card-click path; confirming calls
                    // AddFightCount.
                    alertMgr.OpenYesOrNoPanel(string.Format(LanUtil.GetLanStr(2526), arenaMgr.AddTimesCost),
                        AddFightCount,btnYesText:null,btnNoText:null);
                    break;
                case (int)ArenaMgr.ArenaFailType.Cooling:
                    // The message is filled with CDTime divided by 60; for example, a CDTime of
                    // 600 gives 10.
                    string cdTimeStr = string.Format(LanUtil.GetLanStr(2523), ArenaMgr.ArenaSetting.CDTime / 60);
                    alertMgr.OpenSimpleTips(cdTimeStr);
                    break;
                case (int)ArenaMgr.ArenaFailType.TeamLocked:
                    // Confirming this prompt runs OnReturnArena, which closes
                    // MulitipleBattlePanel.
                    Singleton<AlertMgr>.Instance.OpenYesPanel(LanUtil.GetLanStr(2531), OnReturnArena);
                    break;
            }
        }
    }

    void OnReturnArena(bool yesOrNo)
    {
        if (yesOrNo)
        {
            Singleton<UIManager>.Instance.ClosePanel(PanelType.MulitipleBattlePanel, false);
        }
    }

    void OnUpdateFightCd()
    {
        // This fires on every cooldown update from ArenaMgr and is skipped while the panel is
        // closed.
        if (!_openClosePanel.IsOpened)
        {
            return;
        }
        float stime = Singleton<GameManager>.Instance.ArenaMgr.FightCD;
        if (stime > 0)
        {
            // The activeSelf and enabled checks avoid repeating SetActive and enable calls on
            // every tick.
            if (!cdShow.activeSelf)
            {
                cdShow.SetActive(true);
            }
            if (!cleanCdButton.enabled)
            {
                cleanCdButton.enabled = true;
            }
            string cdTimeStr = StringBuilderExtension.TimeToString3(stime);
            // An empty formatted time leaves the previous label text in place.
            if (!string.IsNullOrEmpty(cdTimeStr))
            {
                cdLabel.text = cdTimeStr;
            }
        }
        else
        {
            if (cdShow.activeSelf)
            {
                cdShow.SetActive(false);
            }
            // When the cooldown reaches zero, SetCleanCdButtonState decides the button state from
            // the remaining attempts.
            SetCleanCdButtonState();

        }
    }

    void OnFightCharacterChanged()
    {
        UpdateFightAbility();
    }

    void OnRefreshArenaPanel(ArenaMgr.ArenaInfoType infoType)
    {
        if (!_openClosePanel.IsOpened)
        {
            return;
        }
        ArenaMgr arenaMgr = Singleton<GameManager>.Instance.ArenaMgr;
        if (arenaMgr == null)
        {
            return;
        }
        // Info types other than Base and OpponentList are ignored here.
        if (infoType == ArenaMgr.ArenaInfoType.Base)              //自身信息
        {
            OnRefreshSelfInfo(arenaMgr.SelfArenaInfo);
        }
        else if (infoType == ArenaMgr.ArenaInfoType.OpponentList)    //更新对战列表
        {
            OnRefreshOpponentInfos(arenaMgr.CurOpponetList);
        }
    }

    void OnRefreshOpponentInfos(List<ArenaOpponentInfo> curOpponetInfos)
    {
        // Every card is hidden first and shown again only if the list has an entry at its index.
        // With 2 opponents, the third card stays hidden; entries beyond the card count are not
        // shown.
        for (int i = 0; i < oppents.Count; i++)
        {
            ArenaOpponent opponent = oppents[i];
            opponent.gameObject.SetActive(false);
            ArenaOpponentInfo info = null;
            if (i < curOpponetInfos.Count)
            {
                opponent.gameObject.SetActive(true);
                info = curOpponetInfos[i];
                opponent.RefreshOpponentInfo(info);
            }
        }
    }

    void OnRefreshSelfInfo(ArenaInfo selfArenaInfo)
    {
        if (selfArenaInfo == null)
        {
            return;
        }

        // Shown as remaining attempts against this configured total.
        int totalFightCount = ArenaMgr.ArenaSetting.FightCount;

        //排名
        StringBuilder sb = Global.defaultStringBuilder;
        sb.Clear();
        sb.AppendFormat(LanUtil.GetLanStr(2517), selfArenaInfo.Rank);
        selfRank.text = sb.ToString();

        //最好排名
        sb.Clear();
        sb.AppendFormat(LanUtil.GetLanStr(2524), selfArenaInfo.BestRank);
        selfBestRank.text = sb.ToString();

        //挑战需要的灵魂的图标
        int soulIconId = Singleton<ConfigManager>.Instance.IconConfig.GetIconId(IconSystemId.Shop, 4);
        ResourceConfig resourceConfig = null;
        ResourceConfig.Resource resource = ResourceConfig.GetResource(ResourceConfig.ResourceType.Icon, soulIconId, out resourceConfig);
        if (resource != null)
        {
            soulIcon.atlas = resourceConfig.IconAtlas;
            soulIcon.spriteName = resource.iconSprite;
        }

        //挑战次数
        sb.Clear();
        sb.AppendFormat(LanUtil.GetLanStr(2519), selfArenaInfo.LeftCount, totalFightCount);
        chanceOfAll.text = sb.ToString();

        // SetCleanCdButtonState also refreshes the cost label, so the whole cost area is refreshed
        // here along with ability and rewards.
        SetCleanCdButtonState();

        UpdateFightAbility();

        //更新排名奖励
        UpdateRankReward();
    }

    void OnAddTimesDiscountChanged()
    {
        if (!_openClosePanel.IsOpened)
        {
            return;
        }
        UpdateOnceCleanCdLabel();
    }

    /// <summary>
    /// 更新排名奖励
    /// </summary>
    void UpdateRankReward()
    {
        // This reads SelfArenaInfo from ArenaMgr, which is the same source OnRefreshArenaPanel
        // passes in.
        int rank = Singleton<GameManager>.Instance.ArenaMgr.SelfArenaInfo.Rank;
        ArenaConfig arenaConfig = Singleton<ConfigManager>.Instance.ArenaConfig.GetArenaConfigByRank(rank);
        int soul = 0;
        int point = 0;

        // With no config for the rank, both labels show 0. Both rewards use the same format
        // string.
        if (arenaConfig != null)
        {
            soul = arenaConfig.Soul;
            point = arenaConfig.ArenaPoint;
        }
        rankRewardSoulLabel.text = string.Format(LanUtil.GetLanStr(2513), soul);
        rankRewardArenaPointLabel.text = string.Format(LanUtil.GetLanStr(2513), point);
    }

    /// <summary>
    /// 更新战斗战力
    /// </summary>
    void UpdateFightAbility()
    {
        if (!_openClosePanel.IsOpened)
        {
            return;
        }
        ArenaMgr arenaMgr = Singleton<GameManager>.Instance.ArenaMgr;
        //战力
        int ability = Mathf.CeilToInt(arenaMgr.PlayerFightAbility);
        StringBuilder sb = Global.defaultStringBuilder;
        sb.Clear();
        sb.AppendFormat(LanUtil.GetLanStr(2518), ability);
        selfAbility.text = sb.ToString();
    }

    void SetCleanCdButtonState()
    {
        ArenaMgr arenaMgr = Singleton<GameManager>.Instance.ArenaMgr;
        // FightCD is rounded to a whole number here, so 0.4 counts as no cooldown and 0.6 counts
        // as 1.
        int stime = Mathf.RoundToInt(Singleton<GameManager>.Instance.ArenaMgr.FightCD);
        ArenaInfo selfArenaInfo = arenaMgr.SelfArenaInfo;
        // There are three cases. With no attempts left, the button is enabled with text 2502. With
        // attempts left and a cooldown running, it is enabled with text 2501. Otherwise it is
        // disabled and keeps its previous text.
        if (selfArenaInfo.LeftCount <= 0)
        {
            submitButtonName.text = LanUtil.GetLanStr(2502);
            cleanCdButton.isEnabled = true;
        }
        else
        {
            if (stime > 0)
            {
                cleanCdButton.isEnabled = true;
                submitButtonName.text = LanUtil.GetLanStr(2501);
            }
            else
            {
                cleanCdButton.isEnabled = false;
            }
        }
        cdShow.SetActive(stime > 0);

        // This keeps the cost label matched to the case just chosen.
        UpdateOnceCleanCdLabel();
    }

    void UpdateOnceCleanCdLabel()
    {
        GameManager gameMgr = Singleton<GameManager>.Instance;

        ArenaMgr arenaMgr = gameMgr.ArenaMgr;
        ArenaInfo selfArenaInfo = arenaMgr.SelfArenaInfo;
        // With no attempts left, the cost is the price of buying attempts; otherwise it is the
        // price of fighting immediately. For example, LeftCount 0 selects AddTimesCost.
        int costSoul = selfArenaInfo.LeftCount <= 0 ? arenaMgr.AddTimesCost : ArenaMgr.ArenaSetting.FightNowCost;
        onceCleanCd.text = string.Format(LanUtil.GetLanStr(2513), costSoul);
        int totalSoul = gameMgr.MainPlayer.PlayerInfo.Soul;
        // The label turns colour 14 when the player's Soul is below the cost; for example, Soul 30
        // against a cost of 50 gives 14, and Soul 50 gives 13.
        int colorId = totalSoul < costSoul ? 14 : 13;
        onceCleanCd.color = Singleton<ColorConfig>.Instance.GetColor(colorId);
    }

    void OnPlayerAttributeChanged(PlayerAttributeType type, int changeValue)
    {
        if (!_openClosePanel.IsOpened)
        {
            return;
        }
        // Only Soul changes can alter affordability, so other attributes are ignored.
        if (type != PlayerAttributeType.Soul)
        {
            return;
        }
        UpdateOnceCleanCdLabel();
    }

    /// <summary>
    /// 刷新对战列表
    /// </summary>
    public void OnChangeOpponentButtonClick()
    {
        //发送刷新列表的请求
        Singleton<GameManager>.Instance.ArenaMgr.RefreshOpponentList();
    }

    void OnOpponetHeadButtonClick(long playerId)
    {
        GameManager gameMgr = Singleton<GameManager>.Instance;
        ArenaMgr arenaMgr = gameMgr.ArenaMgr;
        AlertMgr alertMgr = Singleton<AlertMgr>.Instance;
        // Fail types other than the three handled below show nothing and do not select an
        // opponent.
        ArenaMgr.ArenaFailType failType = arenaMgr.CheckCanStartBattle(true);

        if (failType == ArenaMgr.ArenaFailType.SystemLocked)
        {
            alertMgr.OpenSimpleTips(LanUtil.GetLanStr(4206));
        }
        else if (failType == ArenaMgr.ArenaFailType.Cooling)
        {
            string str = string.Format(LanUtil.GetLanStr(2523), ArenaMgr.ArenaSetting.CDTime / 60);
            alertMgr.OpenSimpleTips(str);
        }
        else if (failType == ArenaMgr.ArenaFailType.ExceedMaxCount)
        {
            alertMgr.OpenYesOrNoPanel(string.Format(LanUtil.GetLanStr(2526), arenaMgr.AddTimesCost),
                AddFightCount, btnYesText: null, btnNoText: null);
        }

        // The opponent is selected only when no failure was reported.
        if (failType == ArenaMgr.ArenaFailType.None)
        {
            arenaMgr.SelectOpponent(playerId);
        }
    }

    void OnCurOpponentChanged()
    {
        if (!_openClosePanel.IsOpened)
        {
            return;
        }
        GameManager gameMgr = Singleton<GameManager>.Instance;
        ArenaMgr arenaMgr = gameMgr.ArenaMgr;
        // The battle is set up with the current fighting characters and the opponent group.
        // MulitipleBattlePanel is then opened with this panel's OpenClosePanel passed along.
        gameMgr.BattlePrepareMgr.ResetPrepareBattle(BattleSystemType.Arena, arenaMgr.FightingCharacterList,
            arenaMgr.OpponetFightGroup, null);
        Singleton<UIManager>.Instance.OpenPanel(PanelType.MulitipleBattlePanel, false, null, _openClosePanel);
    }

    void OnArenaSettleTick()
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        ArenaMgr arenaMgr = Singleton<GameManager>.Instance.ArenaMgr;
        // The settlement countdown is refreshed on each ArenaMgr settle tick.
        arenaSettleCountDownLabel.text = string.Format(LanUtil.GetLanStr(2534), StringBuilderExtension.TimeToString2(arenaMgr.ArenaSettleCD));
    }

    /// <summary>
    /// 倒计时时间到
    /// </summary>
    public void OnCdTime2Zero()
    {
        ArenaMgr arenaMgr = Singleton<GameManager>.Instance.ArenaMgr;
        AlertMgr alertMgr = Singleton<AlertMgr>.Instance;
        // Running out of attempts takes priority over the cooldown; when neither applies, no
        // prompt opens.
        if (arenaMgr.SelfArenaInfo.LeftCount == 0)
        {
            alertMgr.OpenYesOrNoPanel(string.Format(LanUtil.GetLanStr(2526), arenaMgr.AddTimesCost),
                AddFightCount, btnYesText: null, btnNoText: null);
        }
        else if (arenaMgr.FightCD > 0)
        {
            // This uses the same FightNowCost that UpdateOnceCleanCdLabel shows while attempts
            // remain.
            int costDiamond = ArenaMgr.ArenaSetting.FightNowCost;
            alertMgr.OpenYesOrNoPanel(string.Format(LanUtil.GetLanStr(2525), costDiamond), ClearCd,
                btnYesText: null, btnNoText: null);
        }
    }

    void ClearCd(bool yes)
    {
        // Because of short-circuit evaluation, ClearCDTime runs only after a yes. The recharge
        // notice appears only when ClearCDTime returns false.
        if (yes && !Singleton<GameManager>.Instance.ArenaMgr.ClearCDTime())
        {
            Singleton<AlertMgr>.Instance.NoticeRechargeSoul();
        }
    }

    void AddFightCount(bool yes)
    {
        // Same pattern as ClearCd: AddArenaFightCount runs only on yes, and a false result opens
        // the recharge notice.
        if (yes && !Singleton<GameManager>.Instance.ArenaMgr.AddArenaFightCount())
        {
            Singleton<AlertMgr>.Instance.NoticeRechargeSoul();
        }
    }

    public void OnOpenDefendesPanel()
    {
        Singleton<UIManager>.Instance.OpenPanel(PanelType.ArenaRecordPanel, false);
    }

    public void OnOpenRankPanel()
    {
        Singleton<UIManager>.Instance.OpenPanel(PanelType.ArenaRankingPanel, false);
    }

    public void OnClickShopButton()
    {
        MainSceneUIManager mgr = SceneSingleton<MainSceneUIManager>.Instance;
        if (mgr != null)
        {
            TargetSystem target;
            target = new TargetSystem();
            target.systemType = 200;    //商店系统
            // All three parameters are zero, so only the system type selects the target.
            target.param1 = 0;
            target.param2 = 0;
            target.param3 = 0;
            mgr.OpenTargetSystem(target);
        }
    }

    void OnWinTimesChanged()
    {
        if (!_openClosePanel.IsOpened)
        {
            return;
        }
        UpdateTreasure();
    }
    void OnArenaReward()
    {
        if (!_openClosePanel.IsOpened)
        {
            return;
        }
        // The delegate runs first. The reward panel is filled only if OpenPanel reports success.
        onGetTimesReward.Execute();
        UIManager uiMgr = Singleton<UIManager>.Instance;
        if (uiMgr.OpenPanel(PanelType.RewardPanel))
        {
            OpenClosePanel openClosePanel = uiMgr.GetPanel(PanelType.RewardPanel);
            RewardPanel rewardPanel = openClosePanel.GetComponent<RewardPanel>();
            List<ItemInfo> itemInfos = Singleton<GameManager>.Instance.ArenaMgr.ArenaReward;
            rewardPanel.UpdateReward(itemInfos, null);
        }
    }

    void OnTreasureClick()
    {
        ArenaMgr arenaMgr = Singleton<GameManager>.Instance.ArenaMgr;
        ArenaSetting setting = ArenaMgr.ArenaSetting;
        int totalWin = arenaMgr.TotalWinTimes;
        // Below the condition, the tip shows the remaining wins; for example, condition 10 with 7
        // wins gives 3. At or above the condition, this click handler does nothing.
        if (totalWin < setting.AwardCondition)
        {
            string tips = string.Format(LanUtil.GetLanStr(2544), setting.AwardCondition - totalWin);
            Singleton<AlertMgr>.Instance.OpenSimpleTips(tips);
        }
    }

    void UpdateTreasure()
    {
        ArenaMgr arenaMgr = Singleton<GameManager>.Instance.ArenaMgr;
        ArenaSetting setting = ArenaMgr.ArenaSetting;
        treasureRatioLabel.text = string.Format(LanUtil.GetLanStr(1004), arenaMgr.TotalWinTimes, setting.AwardCondition);
        // The ratio is not clamped here; 7 wins of 10 gives 0.7, and 12 of 10 gives 1.2.
        treasureBox.fillAmount = (float)arenaMgr.TotalWinTimes / (float)setting.AwardCondition;
    }
    public void OnOpenMainPanel()
    {
        MainSceneUIManager mgr = SceneSingleton<MainSceneUIManager>.Instance;
        if (mgr != null)
        {
            // The panel is closed through MainSceneUIManager, only when that scene singleton
            // exists.
            mgr.ClosePanel(PanelType.ArenaPanel);
        }
    }
}
