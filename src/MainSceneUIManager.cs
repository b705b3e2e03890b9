using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UI hub of the main scene: opens the screen of a system and closes screens back to the scene.
/// Remembers the system the player was last in.
/// </summary>
public class MainSceneUIManager : SceneSingleton<MainSceneUIManager>
{
    /// <summary>Each system's panel, as set in the scene.</summary>
    public List<SystemItem> systemItemList = new List<SystemItem>();
    /// <summary>The main screen's chat preview, opened when a chat line comes.</summary>
    public OpenClosePanel chatPreviewPanel;

    private static SystemType _curSystem = SystemType.None;

    protected override void Awake()
    {
        base.Awake();
        Singleton<GameManager>.Instance.ChatMgr.OnPreviewChatEvent += OnPreviewChat;
        Singleton<GameManager>.Instance.Battle.OnBattleEndEvent += OnBattleEnd;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        GameManager gameMgr = Singleton<GameManager>.Instance;
        if (gameMgr != null)
        {
            gameMgr.ChatMgr.OnPreviewChatEvent -= OnPreviewChat;
            gameMgr.Battle.OnBattleEndEvent -= OnBattleEnd;
        }
    }

    /// <summary>
    /// Back in the main level from a fight, the system the player was last in opens again, told
    /// by its open parameter 1 that the player returns from a fight.
    /// </summary>
    private void OnBattleEnd()
    {
        SystemItem item = GetSystemInfo(_curSystem);
        if (_curSystem != SystemType.None && item.systemType == _curSystem)
        {
            Singleton<UIManager>.Instance.OpenPanel(item.panelType, false, 1);
        }
    }

    public static void SetCurSystem(SystemType systemType)
    {
        _curSystem = systemType;
    }

    public static bool IsLevelUnlocked(int levelDifficultId)
    {
        return Singleton<GameManager>.Instance.Mission.IsLevelUnlocked(levelDifficultId);
    }

    public static bool IsSystemUnlock(SystemType systemType, int subType)
    {
        return Singleton<GameManager>.Instance.SystemUnLockMgr.IsSystemUnlock(systemType, subType);
    }

    public SystemItem GetSystemInfo(SystemType systemType)
    {
        return systemItemList.Find(item => item.systemType == systemType);
    }

    public void OpenPanel(PanelType panelType, bool isExclusive, object param = null)
    {
        Singleton<UIManager>.Instance.OpenPanel(panelType, false, param);
    }

    /// <summary>
    /// Opens the target's system when it is unlocked; a locked one stays shut.
    /// </summary>
    public void OpenTargetSystemEx(TargetSystem target)
    {
        if (IsSystemUnlock((SystemType)target.systemType, target.param1))
        {
            OpenTargetSystem(target);
        }
    }

    public void ClosePanel(PanelType panelType)
    {
        Singleton<UIManager>.Instance.ClosePanel(panelType);
    }

    /// <summary>
    /// Opens the panel of the target's system (the panel named after the system), passing the
    /// target as the open parameter.
    /// </summary>
    public void OpenTargetSystem(TargetSystem target)
    {
        SystemType systemType = (SystemType)target.systemType;
        // Destiny has no screen: its entry starts the player's next destiny fight.
        if (systemType == SystemType.Destiny)
        {
            DestinyMgr destinyMgr = Singleton<GameManager>.Instance.DestinyMgr;
            destinyMgr.StartFight(destinyMgr.NextFightId);
            return;
        }
        PanelType panelType;
        if (!Enum.TryParse(systemType + "Panel", out panelType))
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning("No panel for system: " + systemType);
            }
            return;
        }
        SetCurSystem(systemType);
        Singleton<UIManager>.Instance.OpenPanel(panelType, false, target);
    }

    private void OnPreviewChat()
    {
        if (chatPreviewPanel != null && !chatPreviewPanel.IsOpened)
        {
            chatPreviewPanel.Open();
        }
    }
}
