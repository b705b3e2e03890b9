/*
 * Represents one entry of the event menu. A click raises OnClickMenuEvent with a TargetSystem
 * carrying the configured systemType. UpdateMenuItemState compares the system's required level,
 * read from its settings, with the player's level to show or hide the lock label and grey out the
 * image. EventMenuPanel subscribes to the event and calls UpdateMenuItemState on each opening.
 */
using UnityEngine;

public class EventMenuItem : MonoBehaviour {
    public UILabel labLevelLimit;
    public UISprite levelLimit;
    public UISprite img;
    public UIButton btn;
    public SystemType systemType;

    /// <summary>
    /// Raised with the same _targetSystem instance on every click.
    /// </summary>
    public event OnClickMenu OnClickMenuEvent;

    /// <summary>
    /// One instance per item; its systemType is copied once in Awake, so later changes to the
    /// serialized field are not reflected.
    /// </summary>
    private TargetSystem _targetSystem = new TargetSystem();

    private void Awake() {
        if (labLevelLimit == null || levelLimit == null || img == null || btn == null) {
            if (Global.DEBUG) {
                Debug.LogError("EventMenuItem component not bind! ");
            }
        }

        EventDelegate.Add(btn.onClick, OnClickBtn);
        _targetSystem.systemType = (int)systemType;
    }

    private void OnClickBtn() {
        if (OnClickMenuEvent != null) {
            OnClickMenuEvent(_targetSystem);
        }
    }

    public void UpdateMenuItemState() {
        var openLevel = GetOpenLevel();
        // For example, openLevel 30 against player level 25 shows the label with 30 and the lock
        // sprite and desaturates the image; at level 30 or higher all three are cleared.
        if (openLevel > GameManager.Instance.MainPlayer.PlayerInfo.PlayerLevel) {
            labLevelLimit.text = string.Format(LanUtil.GetLanStr(4003), openLevel);
            labLevelLimit.gameObject.SetActive(true);
            levelLimit.gameObject.SetActive(true);
            img.CustomMaterial = UIManager.Instance.DesaturateMaterial;
        } else {
            labLevelLimit.gameObject.SetActive(false);
            levelLimit.gameObject.SetActive(false);
            img.CustomMaterial = null;
        }
    }

    /// <summary>
    /// Each case reads a differently named field of its own settings. Types not listed return 0,
    /// which never exceeds a player level of zero or more, so those items always appear unlocked.
    /// </summary>
    private int GetOpenLevel() {
        var level = 0;
        switch (systemType) {
            case SystemType.Soultrial:
                level = SoulTrialMgr.GetSoultrialSetting().NeedPlayerLevel;
                break;
            case SystemType.Discovery:
                level = DiscoveryMgr.GetDiscoverySetting().NeedPlayerLevel;
                break;
            case SystemType.Destiny:
                level = DestinyMgr.GetDestinyFightSetting().NeedPlayerLevel;
                break;
            case SystemType.Arena:
                level = ArenaMgr.ArenaSetting.Level;
                break;
            case SystemType.Butterfly:
                level = ButterflyMgr.ButterflySetting.RequireLevel;
                break;
            case SystemType.LimitArena:
                level = LimitArenaMgr.GetLimitArenaSetting().ActiveLevel;
                break;
            case SystemType.MemoryRoad:
                level = MemoryRoadMgr.GetMemoryRoadSetting().ActiveLevel;
                break;
            case SystemType.Unlimit:
                level = UnlimitMgr.GetUnlimitFightSetting().NeedPlayerLevel;
                break;
            case SystemType.TopArena:
                level = TopArenaMgr.GetTopArenaSetting().OpenLevel;
                break;
            case SystemType.Warriors:
                level = WarriorsMgr.GetWarriorsSetting().SystemOpenLevel;
                break;
            case SystemType.AdvanceTrial:
                level = AdvanceTrialMgr.GetAdvanceTrialSetting().ActiveLevel;
                break;
            case SystemType.FunAsk:
                level = FunAskMgr.GetExamSetting().NeedLevel;
                break;
            case SystemType.Escort:
                level = EscortMgr.GetThroughBoundedSetting().OpenLevel;
                break;
            case SystemType.WorldBoss:
                level = WorldBossMgr.GetWorldBossSetting().NeedLevel;
                break;
            default:
                break;
        }
        return level;
    }
    #region Callback
    /// <summary>
    /// Signature for OnClickMenuEvent handlers; receives the item's TargetSystem.
    /// </summary>
    public delegate void OnClickMenu(TargetSystem target);
    #endregion
}
