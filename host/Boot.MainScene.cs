// The main scene's objects, made each time the main level loads, as Unity loads them with the
// scene: the main-scene managers and the main screen, a panel whose system grid holds one
// SystemButton per system (each area adds its systems in its own Boot.<Area>.cs).
using System.Collections.Generic;
using UnityEngine;

public static partial class Boot
{
    public const string MAIN_SCREEN = "UI Root (Main)/MainPanel";

    static partial void OnMainSceneLoaded(string sceneName)
    {
        if (sceneName != LevelManager.Instance.mainLevel)
        {
            return;
        }
        List<SystemItem> systems = new List<SystemItem>();
        AddMainSceneSystems(systems);
        AddUpdateSystems(systems);
        AddBattleSystems(systems);
        AddTitleSystems(systems);
        AddArchiveArenaSystems(systems);
        AddRechargeSystems(systems);
        AddExploreSystems(systems);

        GameObject scene = new GameObject("MainScene");
        scene.SetActive(false);
        scene.AddComponent<MainSceneManager>();
        scene.AddComponent<MainSceneUIManager>().systemItemList = systems;
        scene.SetActive(true);

        GameObject root = new GameObject("UI Root (Main)");
        root.SetActive(false);
        root.AddComponent<UIRoot>();
        GameObject camera = Child(root.transform, "Camera");
        camera.tag = "UICamera";
        camera.AddComponent<Camera>();
        GameObject panel = Child(root.transform, "MainPanel");
        OpenClosePanel openClose = panel.AddComponent<OpenClosePanel>();
        // The main screen lies under the systems' panels and does not count for the top panel.
        openClose.panelGroup = PanelGroup.Popup;
        SystemGridPanel grid = panel.AddComponent<SystemGridPanel>();
        grid.systemGrid = Child(panel.transform, "SystemGrid").AddComponent<UIGrid>();
        foreach (SystemItem system in systems)
        {
            GameObject go = Child(grid.systemGrid.transform, system.systemType.ToString());
            go.AddComponent<UIButton>();
            go.AddComponent<SystemButton>().systemType = system.systemType;
        }
        root.SetActive(true);
        openClose.Open(true);
    }

    static partial void AddMainSceneSystems(List<SystemItem> systems);
    static partial void AddUpdateSystems(List<SystemItem> systems);
    static partial void AddBattleSystems(List<SystemItem> systems);
    static partial void AddTitleSystems(List<SystemItem> systems);
    static partial void AddArchiveArenaSystems(List<SystemItem> systems);
    static partial void AddRechargeSystems(List<SystemItem> systems);
    static partial void AddExploreSystems(List<SystemItem> systems);

    /// <summary>A system of the main screen: its button opens the panel.</summary>
    private static SystemItem MainScreenSystem(SystemType systemType, PanelType panelType)
    {
        SystemItem item = new SystemItem();
        item.systemType = systemType;
        item.panelType = panelType;
        return item;
    }

    private static GameObject Child(Transform parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return go;
    }
}
