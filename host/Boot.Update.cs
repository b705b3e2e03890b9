// The start, update area: the first scene's update driver (LhslGameUpdate, or GameSubPackManager
// in the sub-package build) with its inspector values, which sets up the channel SDK and holds GameInitializer back until the game is up to date;
// the other first-scene managers of the area; and the update panel's prefab ("UI Root Updating"
// holding GameUpdatePanel with its texts), which the driver loads from its bundle.
using System.Collections.Generic;
using UnityEngine;

public static partial class Boot
{
    /// <summary>The app version this build is (LhslGameUpdate.AppVersion); the update server's
    /// version.txt names the newest.</summary>
    public const int APP_VERSION = 1;

    static partial void AddUpdatePanels(List<UIManager.PanelPrefabConfig> list)
    {
        list.Add(PanelConfig(PanelType.ResourceUpdatePanel, "ResourceUpdatePanel", UIGroupType.Main));
        list.Add(PanelConfig(PanelType.ChatPanel, "ChatPanel", UIGroupType.Main));
    }

    private static void CreateUpdateObjects(string serverUrl, bool subPackBuild)
    {
        CreateUpdatePanelPrefab();
        if (subPackBuild)
        {
            Create<GameSubPackManager>(update =>
            {
                update.AppVersion = APP_VERSION;
                update.gameVersionURL = serverUrl + "update/version";
                update.country = "CN";
                update.downloadURL = new string[] { serverUrl + "update/" };
                update.downloadUrlIOS = new string[0];
            });
        }
        else
        {
            Create<LhslGameUpdate>(update =>
            {
                update.disableUpdate = false;
                update.AppVersion = APP_VERSION;
                update.gameVersionURL = serverUrl + "update/version";
                update.country = "CN";
                update.downloadURL = new string[] { serverUrl + "update/" };
                update.downloadUrlIOS = new string[0];
            });
        }
        Create<AntiCheatManager>();
        Create<TalkingDataManager>();
        Create<SogouVoiceManager>();
        Create<QuitGameUtil>();
    }

    private static void CreateUpdatePanelPrefab()
    {
        GameObject root = Resources.Load<GameObject>("UI Root Updating");
        if (root.GetComponentInChildren<GameUpdatePanel>(true) != null)
        {
            return;
        }
        root.AddComponent<UIRoot>();
        GameObject go = Resources.Placeholder("GameUpdatePanel");
        go.transform.SetParent(root.transform, false);
        go.GetComponent<OpenClosePanel>().openOnStart = true;
        GameUpdatePanel panel = go.GetComponent<GameUpdatePanel>();
        // Each notice's widgets sit in the group the panel shows and hides.
        Nest(panel.confirmObj, panel.confirmLab, panel.confirmBtn);
        Nest(panel.progressObj, panel.progressSlider, panel.progressDesLab, panel.waitNoticeLab);
        Nest(panel.noWifiObj, panel.updateSizeLab, panel.continueUpdateBtn, panel.openWifiBtn);
        Nest(panel.filesErrorObj, panel.filesContentLab, panel.reUpdateBtn, panel.copyBtn);
        panel.versionTooOldNotice = "A new version is out: download it from the store.";
        panel.gameInitFailed = "The update could not start.";
        panel.gameServerVerionFailed = "The game version could not be checked.";
        panel.resourceFileListFailed = "The resource list could not be read.";
        panel.updatePatchFailed = "The resources could not be downloaded.";
        panel.noFreeSpaceFailed = "There is not enough free space.";
        panel.downLoadProgress = "{0:F2}MB/{1:F2}MB";
        panel.updateSizeDesc = "The update is {0:F2}MB. Download it over mobile data?";
        panel.waitNoticeDesc = "About {0} left";
        panel.waitDefaultNotice = "Please wait...";
        panel.notSupportUpdateDll = "This install cannot load updated code; the game starts as installed.";
        panel.restartGameNotice = "The update is done: restart the game.";
        panel.gameUpdateStateDes = new List<string> { "Preparing", "Checking the version", "Unpacking", "Checking the space", "Updating the app" };
        panel.resourceUpdateStateDes = new List<string> { "Preparing", "Checking the resources", "Downloading resources", "Up to date" };
    }
}
