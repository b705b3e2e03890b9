/*
 * Drives the escort setup panel by filling cargo slots, cost labels, the star row and soul
 * resonance icons from EscortMgr.EscortMainDetailInfo. This happens when the OpenClosePanel starts
 * opening or the manager raises InitEvent. A cargo item's SelectEvent flows through
 * UpdateCargoInfo, which stores _curSelect, and SelectItem, which highlights open items;
 * GoEscortClick then sends _curSelect with the transport request. Both star refresh buttons ask
 * for confirmation in a yes/no dialog before calling ReqRefreshStar. When the manager raises
 * RefeshStartNumEvent, the panel redraws and plays a timed star animation. Manager-driven handlers
 * return early while the panel is not opened.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SPacket;

[RequireComponent(typeof(OpenClosePanel))]
public class EscortShowTweenPanel : MonoBehaviour {
    /// <summary>
    /// One row of the imgList lookup table, giving the bag sprite for a cargo system type at one
    /// star count; GetBagImg needs both systemType and star to match.
    /// </summary>
    [Serializable]
    public struct EscorImg {
        public SystemType systemType;
        public string imgSprite;
        public int star;
    }

    public UILabel allStarCost;
    public UILabel onceStartCost;
    public UIButton allStartBtn;
    public UIButton onceBtn;

    public UILabel cargoName;
    public UILabel cargoTime;
    public UILabel cargoNum;

    public UIButton goEscort;
    public EscortSelectCharacter selectCharacter;
    public UIEventTrigger soulResonance;

    /// <summary>
    /// Its count must equal MaxStar from the escort settings, otherwise RefeshStartNum stops before
    /// updating anything.
    /// </summary>
    public List<UISprite> starList = new List<UISprite>();
    public float starInterval = 0.2f;

    public List<SoulResonanceIco> selfSoulResonanceIcoList;
    public List<EscortCargoItem> escortCargoItemList;
    public UIGrid escortCargoGrid;
    public EscorImg[] imgList;

    private OpenClosePanel _openClosePanel;

    /// <summary>
    /// Holds the running star animation so ClearTimer can cancel it before a new one starts.
    /// </summary>
    private TimerEvent _timer;
    /// <summary>
    /// The cargo type shown in the cargo labels and sent by GoEscortClick; it changes only when
    /// UpdateCargoInfo finds a base reward for the new type.
    /// </summary>
    private SystemType _curSelect;
    /// <summary>
    /// Index of the next star that OnUpdateStar will light.
    /// </summary>
    private int _starIndex;

    private void Awake() {
        // Missing bindings are only logged in debug builds; Awake carries on regardless.
        if (allStarCost == null || onceStartCost == null || allStartBtn == null || onceBtn == null
            || cargoName == null || cargoTime == null || cargoNum == null || goEscort == null || selectCharacter == null
            || soulResonance == null || escortCargoGrid == null) {
            if (Global.DEBUG) {
                Debug.LogError("EscortShowTweenPanel component not bind!");
            }
        }

        var mgr = GameManager.Instance;
        var escortMgr = mgr.EscortMgr;
        // Each subscription made here has a matching removal in OnDestroy.
        escortMgr.InitEvent += OnInit;
        escortMgr.RefeshStartNumEvent += OnRefeshStartNum;

        _openClosePanel = GetComponent<OpenClosePanel>();
        _openClosePanel.OnOpenStartEvent += OnPanelOpenStart;
        EventDelegate.Add(allStartBtn.onClick, AllStartBtnClick);
        EventDelegate.Add(onceBtn.onClick, OnceStartClick);
        EventDelegate.Add(goEscort.onClick, GoEscortClick);

        EventDelegate.Add(soulResonance.onClick, OpenSoulResonanceSelelctPanel);

        // Every cargo item reports clicks through SelectEvent into OnSelect.
        for (int i = 0; i <escortCargoItemList.Count; i++) {
            escortCargoItemList[i].SelectEvent += OnSelect;
        }
    }

    private void OnDestroy() {
        if (_openClosePanel != null) {
            _openClosePanel.OnOpenStartEvent -= OnPanelOpenStart;
        }

        var mgr = GameManager.Instance;
        // GameManager.Instance may already be null during teardown, in which case manager
        // unsubscription is skipped.
        if (mgr != null) {
            var escortMgr = mgr.EscortMgr;
            escortMgr.InitEvent -= OnInit;
            escortMgr.RefeshStartNumEvent -= OnRefeshStartNum;
        }

        for (int i = 0; i <escortCargoItemList.Count; i++) {
            escortCargoItemList[i].SelectEvent -= OnSelect;
        }
    }

    private void OnPanelOpenStart(object param) {
        // OnInit fills labels and items first, then the character selector resets its status.
        OnInit();
        selectCharacter.InitDiscoveryCharacterStatus();
    }

    private void OnSelect(SystemType systemType) {
        // UpdateCargoInfo ignores a type without a base reward and leaves _curSelect unchanged,
        // but SelectItem still forwards the type to the items.
        UpdateCargoInfo(systemType);
        SelectItem(systemType);
    }

    private void SelectItem(SystemType systemType) {
        for (int i =0; i < escortCargoItemList.Count; i++) {
            var item = escortCargoItemList[i];
            // Closed items are never asked to highlight.
            if (!item.IsOpen) {
                continue;
            }
            item.SelectItem(systemType);
        }
    }

    private void OnInit() {
        // InitEvent can arrive while the panel is hidden; the redraw then happens on the next
        // opening through OnPanelOpenStart.
        if (!_openClosePanel.IsOpened) {
            return;
        }
        UpDateShoseCharater();

        var bases = GameManager.Instance.EscortMgr.EscortMainDetailInfo.GetRewardBase();
        // The first reward base becomes the default selection; with an empty list, _curSelect
        // keeps whatever it held before.
        if (bases.Count > 0) {
            _curSelect = (SystemType)bases[0].System;
        } else {
            if (Global.DEBUG) {
                Debug.LogWarning("baseRewardList is empty");
            }
        }
        if (_curSelect != SystemType.None) {
            UpdateCargoInfo(_curSelect);
        }
        
        UpdateSoulResonance();

        // Items must receive their new system types before SelectItem compares against _curSelect.
        InitSelectItem();
        SelectItem(_curSelect);

        // Sets the star row directly without the animation that OnRefeshStartNum plays.
        RefeshStartNum();
        UpdateStar();
    }

    private void InitSelectItem() {
        var escortMgr = GameManager.Instance.EscortMgr;
        var baseRewardList = escortMgr.EscortMainDetailInfo.GetRewardBase();

        for (int i =0; i < escortCargoItemList.Count; i++) {
            var item = escortCargoItemList[i];
            // Slot i shows reward base i. For example, with 4 items and 3 bases, the fourth item
            // gets Init(None, null). The image depends on the current StarNum, so bag art follows
            // the star count.
            if (i < baseRewardList.Count) {
                var systemType = (SystemType)baseRewardList[i].System;
                var imgName = GetBagImg(systemType, escortMgr.EscortMainDetailInfo.StarNum);
                item.Init(systemType, imgName);
            } else {
                item.Init(SystemType.None, null);
            }
        }
        // Re-lays out the grid after every item has been re-initialised.
        escortCargoGrid.Reposition();
    }

    /// <summary>
    /// Linear scan that returns the first entry matching both system and star; on no match it logs
    /// in debug builds and returns string.Empty.
    /// </summary>
    private string GetBagImg(SystemType system, int star) {
        for (int i = 0; i < imgList.Length; i++) {
            var item = imgList[i];
            if (item.systemType == system && item.star == star) {
                return item.imgSprite;
            }
        }
        if (Global.DEBUG) {
            Debug.LogWarning(string.Format("Can't find BagImg system:{0} star:{1}", system, star));
        }
        return string.Empty;
    }

    private void OpenSoulResonanceSelelctPanel() {
        var mgr = GameManager.Instance;
        // Without an unlocked soul resonance, only tip 102051 is shown and no panel opens.
        if (mgr.SoulResonanceMgr.HasUnlockedSoulResonance()) {
            {
                var selectScript = GameManager.Instance.SelectSoulResonanceMgr;
                // Subscribes before opening so the confirm result reaches this panel; the handler
                // removes itself when called.
                selectScript.ConfirmSelectEvent += OnConfimSelectSoulResonance;
            }
            // The current SoulResonanceIds are handed to the select panel as its open parameter.
            UIManager.Instance.OpenPanel(PanelType.SoulResonanceSelectPanel, false, mgr.EscortMgr.SoulResonanceIds);
        } else {
            AlertMgr.Instance.OpenSimpleTips(LanUtil.GetLanStr(102051));
        }
    }

    private void OnConfimSelectSoulResonance(bool isConfirm) {
        var selectSoulResonanceMgr = GameManager.Instance.SelectSoulResonanceMgr;
        // Unsubscribes before checking isConfirm, so a cancel also detaches the handler.
        selectSoulResonanceMgr.ConfirmSelectEvent -= OnConfimSelectSoulResonance;
        if (!isConfirm) {
            return;
        }
        var mgr = GameManager.Instance;
        var soulResonanceList = mgr.SelectSoulResonanceMgr.SoulResonanceList;
        var escortMgr = mgr.EscortMgr;
        // Copies the chosen list reference into the escort manager, then redraws the icons from
        // it.
        escortMgr.SoulResonanceIds = soulResonanceList;
        UpdateSoulResonance();
    }

    private void ClearTimer() {
        if (_timer != null) {
            _timer.Cancel();
            _timer = null;
        }
    }

    private void ShowStar() {
        // Greys every star, then the timer lights them one at a time in list order. On completion,
        // UpdateStar restores the real count: with 5 stars and StarNum 3, all five light up and
        // then the 4th and 5th turn grey again.
        _starIndex = 0;
        var desaturateMaterial = UIManager.Instance.DesaturateMaterial;
        for (int i = 0; i <starList.Count; i++) {
            starList[i].CustomMaterial = desaturateMaterial;
        }
        // Cancels any earlier animation so two timers never advance _starIndex together.
        ClearTimer();
        _timer = TimerEventMgr.Instance.Add(0f, OnUpdateStar, OnUpdateRewardComplete, starList.Count + 1, starInterval, TimeType.Unscaled);
    }

    private void OnUpdateStar() {
        if (Global.DEBUG) {
            Debug.Log(string.Format("_starIndex:{0}", _starIndex));
        }
        // Calls after the last star has been lit do nothing except advance the index.
        if (_starIndex < starList.Count) {
            starList[_starIndex].CustomMaterial = null;
        }
        _starIndex++;
    }

    private void OnUpdateRewardComplete() {
        // Drops the timer reference, then shows the final star state.
        ClearTimer();
        UpdateStar();
    }


    private void UpdateSoulResonance() {
        var mgr = GameManager.Instance;
        // The whole soul resonance button is hidden while the system is not open; icons are
        // refreshed only when it is shown.
        if (mgr.SoulResonanceMgr.IsSystemOpen) {
            soulResonance.gameObject.SetActive(true);
            UpdateSelfSoulResonanceList();
        } else {
            soulResonance.gameObject.SetActive(false);
        }

    }

    private void UpdateSelfSoulResonanceList() {
        var soulResonanceIds = GameManager.Instance.EscortMgr.SoulResonanceIds;
        // Icon i shows id i, and icons beyond the id list are reset. For example, 3 icons and 1 id
        // leave two icons empty.
        for (int i = 0; i < selfSoulResonanceIcoList.Count; i++) {
            if (i < soulResonanceIds.Count) {
                var soulResonanceId = soulResonanceIds[i];
                selfSoulResonanceIcoList[i].UpdateSoulResonance(soulResonanceId);
            } else {
                selfSoulResonanceIcoList[i].ResetEmptySkill();
            }
        }
    }

    private void UpDateShoseCharater() {
        var uiMgr = UIManager.Instance;
        // The character select panel is opened only while EscortPanel itself is open.
        if (uiMgr.IsPanelOpend(PanelType.EscortPanel)) {
            uiMgr.OpenPanel(PanelType.CharacterSelectPanel, false);
        }
    }

    private void GoEscortClick() {
        var escortMgr = GameManager.Instance.EscortMgr;
        var result = escortMgr.ReqStartTransport(_curSelect);
        // Only these two results produce a tip; any other result gives no message here.
        if (result == EscortMgr.EscortGo.NotEnoughChar) {
            AlertMgr.Instance.OpenSimpleTips(LanUtil.GetLanStr(101525));
        } else if (result == EscortMgr.EscortGo.EscoerNotEnough) {
            AlertMgr.Instance.OpenSimpleTips(LanUtil.GetLanStr(101526));
        }
    }

    private void OnRefeshStartNum() {
        if (!_openClosePanel.IsOpened) {
            return;
        }
        RefeshStartNum();
        // Updates labels and cargo first, then animates the stars.
        ShowStar();
    }

    private void RefeshStartNum() {
        var maxStar = EscortMgr.GetThroughBoundedSetting().MaxStar;
        var starMaxCount = starList.Count;
        // On a mismatch nothing is updated, not even cost labels or cargo items.
        if (starMaxCount != maxStar) {
            if (Global.DEBUG) {
                Debug.LogWarning(string.Format("UI start count:{0} can't match maxStar:{1}", starMaxCount, maxStar));
            }
            return;
        }

        var escortMgr = GameManager.Instance.EscortMgr;
        var detailInfo = escortMgr.EscortMainDetailInfo;

        allStarCost.text = string.Format(LanUtil.GetLanStr(101096), detailInfo.AllStartCost);
        // When a free refresh is available, text 101097 replaces the single-refresh cost.
        if (escortMgr.CanFreeRefreshStar) {
            onceStartCost.text = LanUtil.GetLanStr(101097);
        } else {
            onceStartCost.text = string.Format(LanUtil.GetLanStr(101109), detailInfo.OnceCost);
        }
        // Both refresh buttons turn off once StarNum reaches MaxStar; for example, 5 of 5 disables
        // them.
        bool canRefresh = maxStar != detailInfo.StarNum;
        allStartBtn.isEnabled = canRefresh;
        onceBtn.isEnabled = canRefresh;

        // Cargo images and labels depend on StarNum, so they are rebuilt here.
        InitSelectItem();
        UpdateCargoInfo(_curSelect);
    }

    private void UpdateStar() {
        var escortMgr = GameManager.Instance.EscortMgr;
        var detailInfo = escortMgr.EscortMainDetailInfo;
        var desaturateMaterial = UIManager.Instance.DesaturateMaterial;
        for (int i = 0; i < starList.Count; i++) {
            // The first StarNum stars use the normal material and the rest are desaturated;
            // StarNum 2 of 5 lights indices 0 and 1.
            starList[i].CustomMaterial = i < detailInfo.StarNum ? null : desaturateMaterial;
        }
    }

    private void UpdateCargoInfo(SystemType systemType) {
        var escortMgr = GameManager.Instance.EscortMgr;
        var baseReward = escortMgr.GetBaseReward((int)systemType);
        // An unknown type leaves the labels and _curSelect untouched.
        if (baseReward == null) {
            return;
        }
        _curSelect = systemType;
        var item = Singleton<ConfigManager>.Instance.Item.GetConfigById(baseReward.RewardId);
        var detailInfo = escortMgr.EscortMainDetailInfo;
        cargoName.text = string.Format(LanUtil.GetLanStr(101506),
            detailInfo.StarNum, LanUtil.GetLanStr(item.ItemName));
        var time = StringBuilderExtension.TimeToString6(detailInfo.TotalTime);
        cargoTime.text = string.Format(LanUtil.GetLanStr(101507), time);
        // Treats 10000 as the neutral ratio: the bonus is RewardNum × (RewardRatio − 10000) ×
        // 0.0001, rounded up. With RewardNum 10 and RewardRatio 12500, the bonus is about 2.5,
        // ceiled to 3, for a total of 13; a ratio of 10000 gives the base amount.
        var rewardNumber = baseReward.RewardNum + Mathf.CeilToInt(baseReward.RewardNum * (detailInfo.RewardRatio - 10000) * 0.0001f);
        if (Global.DEBUG) {
            Debug.Log(string.Format("baseReward.RewardNum :{0} RewardRatio:{1}", baseReward.RewardNum, detailInfo.RewardRatio));
        }
        cargoNum.text = string.Format(LanUtil.GetLanStr(101508),
            rewardNumber,
            LanUtil.GetLanStr(item.ItemName));
    }

    private void AllStartBtnClick() {
        var escortMgr = GameManager.Instance.EscortMgr;
        var detailInfo = escortMgr.EscortMainDetailInfo;
        var promptInfoStr = string.Format(LanUtil.GetLanStr(101518), detailInfo.AllStartCost);
        // RefreshAllStar receives the dialog answer.
        AlertMgr.Instance.OpenYesOrNoPanel(promptInfoStr, RefreshAllStar);
    }

    private void RefreshAllStar(bool yesOrNo) {
        if (!yesOrNo) {
            return;
        }
        RefreshStar(true);
    }

    /// <summary>
    /// upAll true raises all stars and false raises one. Only SoulNotEnough gets feedback here; the
    /// panel redraws only when RefeshStartNumEvent fires.
    /// </summary>
    private void RefreshStar(bool upAll) {
        var escortMgr = GameManager.Instance.EscortMgr;
        var result = escortMgr.ReqRefreshStar(upAll);
        if (result == EscortMgr.LevelUpStarResult.SoulNotEnough) {
            AlertMgr.Instance.NoticeRechargeSoul();
        }
    }

    private void OnceStartClick() {
        var escortMgr = GameManager.Instance.EscortMgr;
        var detailInfo = escortMgr.EscortMainDetailInfo;
        var promptInfoStr = string.Empty;
        // Uses the same free-or-cost choice as the label in RefeshStartNum.
        if (escortMgr.CanFreeRefreshStar) {
            promptInfoStr = LanUtil.GetLanStr(101097);
        } else {
            promptInfoStr = string.Format(LanUtil.GetLanStr(101519), detailInfo.OnceCost);
        }
        AlertMgr.Instance.OpenYesOrNoPanel(promptInfoStr, RefreshOneStar);
    }

    private void RefreshOneStar(bool yesOrNo) {
        if (!yesOrNo) {
            return;
        }
        RefreshStar(false);
    }
}
