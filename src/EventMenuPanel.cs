/*
 * Hosts the event menu items. On each opening it refreshes their lock display, and it routes
 * clicks through SystemUnLockMgr.IsSystemUnlock. An unlocked system opens through
 * MainSceneUIManager.OpenTargetSystem; a locked one shows a tip naming its required level. The
 * home button closes this panel.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(OpenClosePanel))]
public class EventMenuPanel : MonoBehaviour {
    public List<EventMenuItem> menuList;
    public UIButton btnHome;
    private OpenClosePanel _openClosePanel;

    private void Awake() {
        // Only btnHome is checked for a missing binding.
        if (btnHome == null && Global.DEBUG) {
            Debug.LogError("EventMenuPanel component not bind");
        }

        _openClosePanel = GetComponent<OpenClosePanel>();

        // Subscribes each item once for the panel's lifetime.
        for (int i = 0; i < menuList.Count; i++) {
            menuList[i].OnClickMenuEvent += this.OnClickMenu;
        }
        EventDelegate.Add(btnHome.onClick, OnOpenMainPanel);
        _openClosePanel.OnOpenStartEvent += OnPanelStartOpen;
    }
    private void OnDestroy() {
        if (_openClosePanel != null) {
            _openClosePanel.OnOpenStartEvent -= OnPanelStartOpen;
        }
    }
    private void OnClickMenu(TargetSystem target) {
        var mgr = GameManager.Instance;
        var sytemType = (SystemType)target.systemType;
        // The second argument is passed as 0.
        var result = mgr.SystemUnLockMgr.IsSystemUnlock(sytemType, 0);
        if (!result) {
            // The generic tip 4206 remains for any type not named below, such as FunAsk.
            string tip = LanUtil.GetLanStr(4206);

            if (sytemType == SystemType.Destiny) {
                tip = string.Format(LanUtil.GetLanStr(3306), DestinyMgr.GetDestinyFightSetting().NeedPlayerLevel);
            } else if (sytemType == SystemType.Discovery) {
                tip = string.Format(LanUtil.GetLanStr(3604), DiscoveryMgr.GetDiscoverySetting().NeedPlayerLevel);
            } else if (sytemType == SystemType.Soultrial) {
                tip = string.Format(LanUtil.GetLanStr(2903), SoulTrialMgr.GetSoultrialSetting().NeedPlayerLevel);
            } else if (sytemType == SystemType.Arena) {
                tip = string.Format(LanUtil.GetLanStr(2522), ArenaMgr.ArenaSetting.Level);
            } else if (sytemType == SystemType.Butterfly) {
                tip = string.Format(LanUtil.GetLanStr(3218), ButterflyMgr.ButterflySetting.RequireLevel);
            } else if (sytemType == SystemType.LimitArena) {
                tip = string.Format(LanUtil.GetLanStr(6709), LimitArenaMgr.GetLimitArenaSetting().ActiveLevel);
            } else if (sytemType == SystemType.MemoryRoad) {
                tip = string.Format(LanUtil.GetLanStr(103001), MemoryRoadMgr.GetMemoryRoadSetting().ActiveLevel);
            } else if (sytemType == SystemType.Unlimit) {
                tip = string.Format(LanUtil.GetLanStr(103703), UnlimitMgr.GetUnlimitFightSetting().NeedPlayerLevel);
            } else if (sytemType == SystemType.TopArena) {
                tip = string.Format(LanUtil.GetLanStr(104505), TopArenaMgr.GetTopArenaSetting().OpenLevel);
            } else if (sytemType == SystemType.AdvanceTrial) {
                tip = string.Format(LanUtil.GetLanStr(105512), AdvanceTrialMgr.GetAdvanceTrialSetting().ActiveLevel);
            } else if (sytemType == SystemType.Escort) {
                // These three tips use inline format strings instead of LanUtil ids, with the open
                // level filled into {0}.
                tip = string.Format("等级不足，穿越断界将于[ff79b9]{0}级[-]开启！", EscortMgr.GetThroughBoundedSetting().OpenLevel);
            } else if (sytemType == SystemType.WorldBoss) {
                tip = string.Format("等级不足，世界Boss将于[ff79b9]{0}级[-]开启！", WorldBossMgr.GetWorldBossSetting().NeedLevel);
            } else if (sytemType == SystemType.Warriors) {
                tip = string.Format("等级不足，无双系统将于[ff79b9]{0}级[-]开启！", WarriorsMgr.GetWarriorsSetting().SystemOpenLevel);
            }

            AlertMgr.Instance.OpenSimpleTips(tip);
        } else {
            var uiMgr = MainSceneUIManager.Instance;
            // If MainSceneUIManager.Instance is null, an unlocked click does nothing.
            if (uiMgr != null) {
                uiMgr.OpenTargetSystem(target);
            }
        }
    }

    /// <summary>
    /// Runs on every opening, so level-ups between openings show up.
    /// </summary>
    private void OnPanelStartOpen(object param) {
        for (int i = 0; i < menuList.Count; i++) {
            menuList[i].UpdateMenuItemState();
        }
    }

    /// <summary>
    /// Closes through MainSceneUIManager rather than through OpenClosePanel.
    /// </summary>
    public void OnOpenMainPanel() {
        var uiMgr = MainSceneUIManager.Instance;
        if (uiMgr != null) {
            uiMgr.ClosePanel(PanelType.EventMenuPanel);
        }
    }
}
