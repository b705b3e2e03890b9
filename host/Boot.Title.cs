// The title area's panels, main-screen system and main-scene objects, and what the title screen's
// missing prefab holds: its three pages, the title shop and preview, and one row of each list.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static partial class Boot
{
    static partial void AddTitlePanels(List<UIManager.PanelPrefabConfig> list)
    {
        list.Add(PanelConfig(PanelType.TitleSystemPanel, "TitlePanel", UIGroupType.Main));
        list.Add(PanelConfig(PanelType.TitlePreviewPanel, "PreviewTitlePanel", UIGroupType.Main));
        foreach (string page in new string[] { "TitleAchievePanel", "TitleFestivalPanel", "TitleOverviewPanel", "CanBuyTitlePanel" })
        {
            Resources.PrefabComponents[page] = new Type[] { typeof(OpenClosePanel) };
        }
        Resources.PrefabBuilders["TitlePanel"] = BuildTitlePanel;
        Resources.PrefabBuilders["TitleItem"] = BuildTitleRow;
        Resources.PrefabBuilders["CanBuyTitleItem"] = BuildTitleRow;
    }

    static partial void AddTitleSystems(List<SystemItem> systems)
    {
        systems.Add(MainScreenSystem(SystemType.Title, PanelType.TitleSystemPanel));
        CreateTitleSceneObjects();
    }

    /// <summary>
    /// The main scene's objects that the title screen uses: the preview stage, and the icon
    /// resources of the title pictures.
    /// </summary>
    private static void CreateTitleSceneObjects()
    {
        GameObject stage = new GameObject("CharacterPreview");
        stage.SetActive(false);
        CharacterPreviewManager preview = stage.AddComponent<CharacterPreviewManager>();
        preview.petSpawnPoint = Child(stage.transform, "petSpawnPoint").transform;
        preview.characterSpawnPoint = Child(stage.transform, "characterSpawnPoint").transform;
        stage.SetActive(true);
        CreateTitleIcons(Tag.MAIN_RESOURCE_CONFIG);
    }

    /// <summary>
    /// A scene's icon resources of the title pictures, which the title badges read.
    /// </summary>
    private static void CreateTitleIcons(string name)
    {
        CreateIcons(name, ResourceConfig.ResourceType.Title, "title_", 1, 2, 3, 4, 5);
    }

    /// <summary>A scene's icon resources of one type: the sprite of each id is the prefix and the id.</summary>
    private static void CreateIcons(string name, ResourceConfig.ResourceType type, string prefix, params int[] ids)
    {
        GameObject icons = new GameObject(name);
        icons.SetActive(false);
        ResourceConfig config = icons.AddComponent<ResourceConfig>();
        typeof(ResourceConfig).GetField("_type", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(config, type);
        config.configList = new List<ResourceConfig.Resource>();
        foreach (int id in ids)
        {
            ResourceConfig.Resource icon = new ResourceConfig.Resource();
            icon.id = id;
            icon.iconSprite = prefix + id;
            config.configList.Add(icon);
        }
        icons.SetActive(true);
    }

    /// <summary>
    /// The title screen: the three pages in place of the blank base pages, the shop and the preview
    /// as its buy and preview panels (the shop's back leads to the title view), a tab in the tab
    /// strip, and the rows' preview pointed at the screen's own.
    /// </summary>
    private static void BuildTitlePanel(GameObject go)
    {
        TitlePanel panel = go.GetComponent<TitlePanel>();
        foreach (UIToggle toggle in new UIToggle[] { panel.achieveToggle, panel.festivalToggle, panel.overviewToggle })
        {
            toggle.group = 1;
        }
        PreviewTitlePanel preview = Page<PreviewTitlePanel>(go, "_previewPanel");
        Wire(ref panel._previewPanel, preview.GetComponent<OpenClosePanel>());
        CanBuyTitlePanel shop = Page<CanBuyTitlePanel>(go, "_buyPanel");
        Wire(ref panel._buyPanel, shop.GetComponent<OpenClosePanel>());
        Wire(ref shop._titlePanel, panel._titlePanel);
        Rows<CanBuyTitleItem>(shop.wrapTitleList, preview);

        Resources.PlaceholderListCount = TitleMgr.MAX_RECENTLY_TITLE_COUNT;
        TitleOverviewPanel overview = Page<TitleOverviewPanel>(panel._titlePanel.gameObject, "TitleOverviewPanel");
        Resources.PlaceholderListCount = 3;
        // The overview's summary and its title list sit in the two parts that it shows in turn.
        Nest(overview.OverviewPanel.gameObject, overview._recentList.ToArray());
        Nest(overview.OverviewPanel.gameObject, overview.titleAttribute, overview.titleAchieveSpr, overview.titleFestivalSpr, overview.achieveLabel, overview.festivalLabel);
        Nest(overview.titlelistPanel.gameObject, overview.scrollView, overview.wrapTitleList);
        TitleFestivalPanel festival = Page<TitleFestivalPanel>(panel._titlePanel.gameObject, "TitleFestivalPanel");
        Wire(ref festival._openCloseBuyPanel, panel._buyPanel);
        TitleAchievePanel achieve = Page<TitleAchievePanel>(panel._titlePanel.gameObject, "TitleAchievePanel");
        foreach (TitleBasePanel blank in panel.titleSubPanelList)
        {
            UnityEngine.Object.DestroyImmediate(blank.gameObject);
        }
        panel.titleSubPanelList = new TitleBasePanel[] { achieve, festival, overview };
        Rows<TitleItem>(achieve.wrapTitleList, preview);
        Rows<TitleItem>(festival.wrapTitleList, preview);
        Rows<TitleItem>(overview.wrapTitleList, preview);

        GameObject tab = Resources.Placeholder("TitleSubTabItem");
        tab.name = "tab";
        tab.AddComponent<UIButton>();
        tab.transform.SetParent(panel.subTab.gridTab.transform, false);
    }

    /// <summary>A page of the title screen under the parent, named after its field.</summary>
    private static T Page<T>(GameObject parent, string name) where T : Component
    {
        GameObject page = Resources.Placeholder(typeof(T).Name);
        page.name = name;
        page.transform.SetParent(parent.transform, false);
        return page.GetComponent<T>();
    }

    /// <summary>The first row of a list, whose preview is the title screen's.</summary>
    private static void Rows<T>(UIWrapContent list, PreviewTitlePanel preview) where T : Component
    {
        GameObject row = Resources.Placeholder(typeof(T).Name);
        row.name = "row";
        row.transform.SetParent(list.transform, false);
        TitleItem item = row.GetComponent<TitleItem>();
        CanBuyTitleItem buyItem = row.GetComponent<CanBuyTitleItem>();
        if (item != null)
        {
            Wire(ref item._previewPanel, preview);
            Wire(ref item._checkPanel, preview.GetComponent<OpenClosePanel>());
        }
        else
        {
            Wire(ref buyItem._previewPanel, preview);
            Wire(ref buyItem._checkPanel, preview.GetComponent<OpenClosePanel>());
        }
    }

    /// <summary>A title row: its name, picture and condition are buttons too.</summary>
    private static void BuildTitleRow(GameObject go)
    {
        TitleItem item = go.GetComponent<TitleItem>();
        if (item != null)
        {
            item.titleNameLable.gameObject.AddComponent<UIButton>();
            item.titleNameicon.gameObject.AddComponent<UIButton>();
            item.activationCondition.gameObject.AddComponent<UIButton>();
            return;
        }
        CanBuyTitleItem buyItem = go.GetComponent<CanBuyTitleItem>();
        buyItem._titleLable.gameObject.AddComponent<UIButton>();
        buyItem._titlePic.gameObject.AddComponent<UIButton>();
    }
}
