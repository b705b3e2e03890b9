// The archive, arena and event area's panels and main-screen systems, and the buttons that the
// panels' prefabs wire to their methods in the inspector.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Boot
{
    static partial void AddArchiveArenaPanels(List<UIManager.PanelPrefabConfig> list)
    {
        list.Add(PanelConfig(PanelType.ArenaRecordPanel, "ArenaRecordPanel", UIGroupType.Main));
        _mainOtherPanels.Add(PanelType.ArenaPanel);
        _mainOtherPanels.Add(PanelType.ArenaRecordPanel);
        list.Add(PanelConfig(PanelType.ArchiveSystemPanel, "ArchivePanel", UIGroupType.Main));
        _mainOtherPanels.Add(PanelType.ArchiveSystemPanel);
        PrefabButtons("ArchivePanel", WireArchivePanel);
        Resources.PrefabBuilders["ArchivePanel"] = ArchivePrefab;
        Resources.PrefabBuilders["EventMenuPanel"] = EventMenuPrefab;
        list.Add(PanelConfig(PanelType.GangActivityPreparePanel, "GangActivityPreparePanel", UIGroupType.Main));
        PrefabButtons("GangActivityPreparePanel", delegate(GameObject go)
        {
            GangActivityPreparePanel panel = go.GetComponent<GangActivityPreparePanel>();
            Button(panel.enterActivityBtn.gameObject, delegate
            {
                GangActivityMgr gangActivityMgr = GameManager.Instance.GangActivityMgr;
                gangActivityMgr.ReqStartActivity(gangActivityMgr.CurActivityId);
            });
        });
        list.Add(PanelConfig(PanelType.AchievePanel, "AchievePanel", UIGroupType.Main));
        // Each row's buttons claim or jump (AchievementItem.OnGetReward), as the row prefab sets.
        Resources.PrefabBuilders["AchievePanel"] = delegate(GameObject go)
        {
            go.GetComponent<AchievePanel>().itemPrefab.gameObject.AddComponent<InspectorButtons>().key = "AchievementItem";
        };
        InspectorButtons.Wiring["AchievementItem"] = delegate(GameObject go)
        {
            AchievementItem row = go.GetComponent<AchievementItem>();
            Button(row.goBtn.gameObject, row.OnGetReward);
            Button(row.receiveBtn.gameObject, row.OnGetReward);
        };
        list.Add(PanelConfig(PanelType.ActivityCDKeyPanel, "ActivityCDKeyPanel", UIGroupType.Main));
        list.Add(PanelConfig(PanelType.ActivityOverPanel, "ActivityOverPanel", UIGroupType.Main));
        // The cooldown's time shows in the block that the panel hides without a cooldown; the
        // clear-cooldown button carries its label, whose text the panel keeps while nothing is to buy.
        Resources.PrefabBuilders["ArenaPanel"] = delegate(GameObject go)
        {
            ArenaPanel panel = go.GetComponent<ArenaPanel>();
            Nest(panel.cdShow, panel.cdLabel);
            Nest(panel.cleanCdButton.gameObject, panel.submitButtonName);
            panel.submitButtonName.text = LanUtil.GetLanStr(2501);
        };
        PrefabButtons("ArenaPanel", delegate(GameObject go)
        {
            ArenaPanel panel = go.GetComponent<ArenaPanel>();
            Button(panel.cleanCdButton.gameObject, panel.OnCdTime2Zero);
            Button(Child(go.transform, "changeButton"), panel.OnChangeOpponentButtonClick);
            Button(Child(go.transform, "recordButton"), panel.OnOpenDefendesPanel);
            Button(Child(go.transform, "rankButton"), panel.OnOpenRankPanel);
            Button(Child(go.transform, "closeButton"), panel.OnOpenMainPanel);
            foreach (ArenaOpponent opponent in panel.oppents)
            {
                Button(opponent.gameObject, opponent.SelectOpponent);
            }
        });
    }

    /// <summary>The archive's six category toggles act as one radio group.</summary>
    private const int ARCHIVE_TAB_GROUP = 13;

    /// <summary>
    /// What the archive prefab holds beyond its scripts' blank fields: a red dot for each of the
    /// six categories, the first row of each wrap list (the list copies it as it needs more), a
    /// texture on the portrait, and the full-portrait viewer as one object with its OpenClosePanel.
    /// </summary>
    private static void ArchivePrefab(GameObject go)
    {
        ArchivePanel panel = go.GetComponent<ArchivePanel>();
        ArchiveDefaultPanel defaultPanel = panel.archiveDefaultPanel;
        GameObject[] dots = new GameObject[6];
        for (int i = 0; i < dots.Length; i++)
        {
            dots[i] = i < panel.newArchiveList.Length ? panel.newArchiveList[i] : PrefabChild(panel.transform, "newArchiveList" + i);
        }
        panel.newArchiveList = dots;
        PrefabChild(panel.subTab.wrapArchiveList.transform, "ArchiveSubTabItem").name = "item";
        GameObject row = PrefabChild(defaultPanel.wrapArchiveList.transform, "ArchiveItem");
        row.name = "item";
        row.GetComponent<ArchiveItem>().archiveDefaultPanel = defaultPanel;
        defaultPanel.activityImg.gameObject.AddComponent<UITexture>();
        defaultPanel.singleArchivePanelOpenClose = defaultPanel.singleArchivePanel.gameObject.AddComponent<OpenClosePanel>();
        // The item that activates an entry sits in the part shown for such entries.
        Nest(defaultPanel.itemObject, defaultPanel.itemIconInfo);
    }

    /// <summary>The event menu's rows, each set to its system.</summary>
    private static void EventMenuPrefab(GameObject go)
    {
        List<EventMenuItem> rows = go.GetComponent<EventMenuPanel>().menuList;
        rows[0].systemType = SystemType.Arena;
        rows[1].systemType = SystemType.Discovery;
        rows[2].systemType = SystemType.Destiny;
    }

    /// <summary>A prefab's child: a blank object carrying the game's script of that name, if any.</summary>
    private static GameObject PrefabChild(Transform parent, string name)
    {
        GameObject go = Resources.Placeholder(name);
        go.transform.SetParent(parent, false);
        return go;
    }

    private static void WireArchivePanel(GameObject go)
    {
        ArchivePanel panel = go.GetComponent<ArchivePanel>();
        foreach (UIToggle toggle in new UIToggle[] { panel.forceToggle, panel.skillToggle, panel.contorlToggle,
            panel.poleToggle, panel.monsterToggle, panel.otherToggle })
        {
            toggle.group = ARCHIVE_TAB_GROUP;
        }
        // The head strip and the portrait side are parts of the panel, shown with it.
        SubPanel(panel.subTab.gameObject);
        SubPanel(panel.archiveDefaultPanel.gameObject);
    }

    /// <summary>A part of a panel that carries its own OpenClosePanel, open with the panel.</summary>
    private static void SubPanel(GameObject go)
    {
        OpenClosePanel openClose = go.GetComponent<OpenClosePanel>();
        openClose.panelGroup = PanelGroup.Popup;
        openClose.Open(true);
    }

    static partial void AddArchiveArenaSystems(List<SystemItem> systems)
    {
        // The main level's arena showcase: three spots for each of the three opponents.
        GameObject go = new GameObject("ArenaScene");
        go.SetActive(false);
        ArenaScene arenaScene = go.AddComponent<ArenaScene>();
        arenaScene.sceneType = ArenaScene.SceneType.Arena;
        arenaScene.arenaLocation = new List<ArenaScene.ArenaLocation>();
        for (int i = 0; i < 3; i++)
        {
            ArenaScene.ArenaLocation team = new ArenaScene.ArenaLocation();
            team.location = new ArenaScene.LocationInfo[3];
            for (int j = 0; j < team.location.Length; j++)
            {
                team.location[j].location = Child(go.transform, "location" + i + j).transform;
                team.location[j].location.position = new Vector3(i * 3f, 0f, j * 2f);
            }
            arenaScene.arenaLocation.Add(team);
        }
        go.SetActive(true);
        systems.Add(MainScreenSystem(SystemType.Archive, PanelType.ArchiveSystemPanel));
        systems.Add(MainScreenSystem(SystemType.Achievement, PanelType.AchievePanel));
        systems.Add(MainScreenSystem(SystemType.Arena, PanelType.ArenaPanel));
        systems.Add(MainScreenSystem(SystemType.Camp, PanelType.EventMenuPanel));
    }

    /// <summary>Carries InspectorButtons on the panel's prefab, which wires its buttons when made.</summary>
    private static void PrefabButtons(string prefab, Action<GameObject> wire)
    {
        List<Type> carried = new List<Type>(Resources.PrefabComponents[prefab]);
        carried.Add(typeof(InspectorButtons));
        Resources.PrefabComponents[prefab] = carried.ToArray();
        InspectorButtons.Wiring[prefab] = wire;
    }

    /// <summary>A UIButton on the object that calls the method, as a prefab's inspector sets it.</summary>
    private static void Button(GameObject go, EventDelegate.Callback method)
    {
        UIButton button = go.GetComponent<UIButton>();
        if (button == null)
        {
            button = go.AddComponent<UIButton>();
        }
        EventDelegate.Add(button.onClick, method);
    }

    /// <summary>The buttons of a panel's prefab, wired to the panel's methods by the host.</summary>
    public class InspectorButtons : MonoBehaviour
    {
        public static readonly Dictionary<string, Action<GameObject>> Wiring = new Dictionary<string, Action<GameObject>>();

        /// <summary>The wiring's key for a part of a prefab; a prefab's root goes by its name.</summary>
        public string key;

        void Start()
        {
            Action<GameObject> wire;
            if (Wiring.TryGetValue(string.IsNullOrEmpty(key) ? name.Replace("(Clone)", string.Empty) : key, out wire))
            {
                wire(gameObject);
            }
        }
    }
}
