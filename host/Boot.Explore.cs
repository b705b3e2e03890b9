// The explore area's panels and main-screen systems, and the main level's escort road and hot spring.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static partial class Boot
{
    static partial void AddExplorePanels(List<UIManager.PanelPrefabConfig> list)
    {
        list.Add(PanelConfig(PanelType.PetPanel, "PetPanel", UIGroupType.Main));
        list.Add(PanelConfig(PanelType.ExplorePanel, "ExplorePanel", UIGroupType.Main));
        list.Add(PanelConfig(PanelType.ExploreMapPanel, "ExploreMapPanel", UIGroupType.Main));
        list.Add(PanelConfig(PanelType.ExplorePreparePanel, "ExplorePreparePanel", UIGroupType.Main));
        list.Add(PanelConfig(PanelType.CharacterSelectPanel, "CharacterSelectPanel", UIGroupType.Main));
        list.Add(PanelConfig(PanelType.DiscoveryPanel, "DiscoveryPanel", UIGroupType.Main));
        list.Add(PanelConfig(PanelType.BengYuZhiLiPanel, "BengYuZhiLiPanel", UIGroupType.Main));
        list.Add(PanelConfig(PanelType.ReactorPanel, "ReactorPanel", UIGroupType.Main));
        list.Add(PanelConfig(PanelType.EscortPanel, "EscortPanel", UIGroupType.Main));
        list.Add(PanelConfig(PanelType.EquipmentPanel, "EquipmentPanel", UIGroupType.Main));
        list.Add(PanelConfig(PanelType.GirlPanel, "GirlPanel", UIGroupType.Main));
        list.Add(PanelConfig(PanelType.SoulResonanceSelectPanel, "SoulResonanceSelectPanel", UIGroupType.Main));
        // The explore maps' items stand on the map's levels and their lines join them, as the prefabs
        // hold them, with the notices that the panels show and hide.
        Resources.PrefabBuilders["ExplorePanel"] = go =>
        {
            ExplorePanel panel = go.GetComponent<ExplorePanel>();
            SetMapLevels(panel.mapMinPanel.mapList, panel.mapMinPanel.mapLineList);
            panel.cannotChangeLabel.text = "The team can't be changed while it explores.";
            // A fallen character's head is covered by its death mask.
            foreach (ExploreCharacterHead head in panel.selectCharacterList)
            {
                head.deathMask.AddComponent<UISprite>();
            }
        };
        Resources.PrefabBuilders["ExploreMapPanel"] = go =>
        {
            ExploreMapPanel panel = go.GetComponent<ExploreMapPanel>();
            SetMapLevels(panel.mapList, panel.mapLineList);
            panel.previewTipLabel.text = "Levels are taken on in order, once an exploration has started.";
            panel.autoTip.mapPanel = Own(panel.autoTip.mapPanel, panel);
            ChildAt(panel.autoTip.finishTip, "label").AddComponent<UILabel>().text = "Level cleared: the exploration goes on to the next one.";
            ChildAt(panel.autoTip.notEnoughCharTip, "label").AddComponent<UILabel>().text = "Too few fighters are left standing to go on.";
            panel.forkTip.mapPanel = Own(panel.forkTip.mapPanel, panel);
            // The buff icons (the template is the grid's first) sit in the buff region, each tip's
            // close button in its tip; the tips are hidden until the map shows them.
            Nest(panel.buffGrid.gameObject, panel.buffTemple);
            Nest(panel.buffRegion, panel.buffGrid);
            Nest(panel.progressTip, panel.closeProgressBtn);
            Nest(panel.mapItemTip.gameObject, panel.closeTipBtn);
            foreach (GameObject tip in new[] { panel.progressTip, panel.mapItemTip.gameObject, panel.autoTip.gameObject, panel.forkTip.gameObject })
            {
                tip.SetActive(false);
            }
        };
        // The pet panel shows its two foods; its skill list is a panel of its own, one row a skill.
        // The widgets sit in the parts that the panel, its skill boxes and rows show and hide.
        Resources.PrefabBuilders["PetPanel"] = go =>
        {
            PetPanel panel = go.GetComponent<PetPanel>();
            while (panel.feedItemList.Count > 2)
            {
                Object.DestroyImmediate(panel.feedItemList[2].gameObject);
                panel.feedItemList.RemoveAt(2);
            }
            Nest(panel.hintLabel, panel.hintDesLabel);
            Nest(panel.buttonBox, panel.freeFeedButtonOnce, panel.freeFeedButtonAll, panel.payFeedButtonOnce, panel.payFeedButtonAll);
            Nest(panel.dayProgressBar, panel.dayAllBar, panel.todayAllNumber1, panel.todayAllNumber2);
            foreach (SkillBoxItem box in panel.skillboxList)
            {
                Nest(box.addSkill, box.addSkillBtn);
                Nest(box.SkillIcon, box.skillIcon, box.skillIconBtn);
            }
            GameObject skillList = panel._skillListPanel.gameObject;
            PetSkillListPanel list = (PetSkillListPanel)Resources.Carry(skillList, typeof(PetSkillListPanel));
            GameObject row = new GameObject("row");
            row.transform.SetParent(list.rankContent.transform, false);
            PetSkillItem item = (PetSkillItem)Resources.Carry(row, typeof(PetSkillItem));
            Nest(item.nextLabelBox, item.nextLabel);
            Nest(item.clickButton.gameObject, item.buttonLabel);
        };
        Resources.PrefabBuilders["ItemTipsPanel"] = go => HideLinkTemplate(go.GetComponent<ItemTipsPanel>());
        // A click on a discovery head drops its hero (DiscoverySelectCharacterHead.OnClickCharacterHead).
        Resources.PrefabBuilders["DiscoveryPanel"] = go =>
        {
            foreach (DiscoverySelectCharacterHead head in go.GetComponent<DiscoveryPanel>().selectCharacter.headList)
            {
                Button(head.gameObject, head.OnClickCharacterHead);
            }
        };
        // A breach skill's name shows with its lock, which the row hides once the skill is unlocked.
        Resources.PrefabBuilders["EquipmentPanel"] = go => go.GetComponent<EquipmentPanel>().skillList.ForEach(skill => Nest(skill.labUnlockLevel.gameObject, skill.labSkillName));
        Resources.PrefabBuilders["EscortPanel"] = go => SetEscortBags(go.GetComponent<EscortPanel>().showTweenPanel);
        // The event tip lies on the prepare panel it returns to.
        Resources.PrefabBuilders["ExplorePreparePanel"] = go =>
        {
            ExplorePreparePanel panel = go.GetComponent<ExplorePreparePanel>();
            panel.eventTip.preparePanel = Own(panel.eventTip.preparePanel, panel);
        };
    }

    /// <summary>
    /// The item icons in the panels open their tips when clicked (ItemIconInfo.OnShowTips), as the
    /// item icon's prefab wires its button: each panel's builder ends with ItemIcons, once.
    /// </summary>
    private static void ItemIconButtons(List<UIManager.PanelPrefabConfig> list)
    {
        foreach (UIManager.PanelPrefabConfig config in list)
        {
            System.Action<GameObject> build;
            Resources.PrefabBuilders.TryGetValue(config.name, out build);
            Resources.PrefabBuilders[config.name] = build - ItemIcons + ItemIcons;
        }
    }

    private static void ItemIcons(GameObject go)
    {
        foreach (ItemIconInfo icon in go.GetComponentsInChildren<ItemIconInfo>(true))
        {
            Button(icon.imgIcon.gameObject, icon.OnShowTips);
        }
    }

    /// <summary>The escort bags' sprites, a bag for each cargo and star.</summary>
    private static void SetEscortBags(EscortShowTweenPanel panel)
    {
        List<EscortShowTweenPanel.EscorImg> bags = new List<EscortShowTweenPanel.EscorImg>();
        foreach (SystemType system in new[] { SystemType.Arena, SystemType.Shop })
        {
            for (int star = 1; star <= panel.starList.Count; ++star)
            {
                EscortShowTweenPanel.EscorImg bag = new EscortShowTweenPanel.EscorImg();
                bag.systemType = system;
                bag.star = star;
                bag.imgSprite = "bag_" + system + "_" + star;
                bags.Add(bag);
            }
        }
        panel.imgList = bags.ToArray();
    }

    static partial void AddExploreSystems(List<SystemItem> systems)
    {
        systems.Add(MainScreenSystem(SystemType.Pet, PanelType.PetPanel));
        systems.Add(MainScreenSystem(SystemType.Explore, PanelType.ExplorePanel));
        systems.Add(MainScreenSystem(SystemType.Discovery, PanelType.DiscoveryPanel));
        systems.Add(MainScreenSystem(SystemType.BengYuZhiLi, PanelType.BengYuZhiLiPanel));
        systems.Add(MainScreenSystem(SystemType.Reactor, PanelType.ReactorPanel));
        systems.Add(MainScreenSystem(SystemType.Escort, PanelType.EscortPanel));
        systems.Add(MainScreenSystem(SystemType.Girls, PanelType.GirlPanel));
        systems.Add(MainScreenSystem(SystemType.Equip, PanelType.EquipmentPanel));
        CreateEscortScene();
        CreateSpaScene();
        // The icons of the pets' skills and of the equipment's breach skills.
        CreateIcons("SkillIcons", ResourceConfig.ResourceType.PassiveSkill, "skill_", 1, 2, 3, 301, 302);
    }

    /// <summary>
    /// The main level's hot spring: the fog's tweens, three bathing places (a character's portrait
    /// and its face) and the faces' resource group.
    /// </summary>
    private static void CreateSpaScene()
    {
        GameObject go = new GameObject("SpaScene");
        go.SetActive(false);
        SpaScene spa = go.AddComponent<SpaScene>();
        spa.hideFogTween = Child(go.transform, "hideFogTween").AddComponent<UIPlayTween>();
        spa.showFogTween = Child(go.transform, "showFogTween").AddComponent<UIPlayTween>();
        spa.roleList = new List<SpaScene.SpringCharacter>();
        for (int i = 0; i < 3; ++i)
        {
            SpaScene.SpringCharacter place = new SpaScene.SpringCharacter();
            place.springRole = Instance<PortraitController>("PortraitController", go.transform);
            place.springRole.name = "springRole" + i;
            Nameless(place.springRole);
            place.springRoleFace = Instance<PortraitController>("PortraitController", go.transform);
            place.springRoleFace.name = "springRoleFace" + i;
            Nameless(place.springRoleFace);
            spa.roleList.Add(place);
        }
        ResourceConfig faces = go.AddComponent<ResourceConfig>();
        typeof(ResourceConfig).GetField("_type", BindingFlags.NonPublic | BindingFlags.Instance)
            .SetValue(faces, ResourceConfig.ResourceType.HotSpringFace);
        faces.configList = new List<ResourceConfig.Resource>();
        foreach (string face in new[] { "smile", "blush" })
        {
            ResourceConfig.Resource resource = new ResourceConfig.Resource();
            resource.id = faces.configList.Count + 1;
            resource.iconSprite = "face_" + face;
            faces.configList.Add(resource);
        }
        go.SetActive(true);
    }

    /// <summary>A portrait that its prefab shows without a name holds no name label.</summary>
    private static void Nameless(PortraitController portrait)
    {
        UnityEngine.Object.DestroyImmediate(portrait.labName.gameObject);
        portrait.labName = null;
    }

    /// <summary>
    /// The main level's escort road: a lane for each road line, and each character's cart (a
    /// placeholder carrying EscorItem) in the escort's actor config.
    /// </summary>
    private static void CreateEscortScene()
    {
        GameObject go = new GameObject("EscortScene");
        go.SetActive(false);
        EscortScene escortScene = go.AddComponent<EscortScene>();
        escortScene.totalDistance = 20f;
        escortScene.location = new List<ArenaScene.LocationInfo>();
        for (int i = 0; i < EscortMgr.ROAD_LINE_COUNT; ++i)
        {
            ArenaScene.LocationInfo lane = new ArenaScene.LocationInfo();
            lane.location = Child(go.transform, "lane" + i).transform;
            lane.location.position = new Vector3(-10f, 0f, i * 2f);
            escortScene.location.Add(lane);
        }
        ActorSpecialConfig carts = go.AddComponent<ActorSpecialConfig>();
        carts.type = ActorSpecialConfig.ResourceType.Escor;
        List<ActorSpecialConfig.Config> configs = new List<ActorSpecialConfig.Config>();
        foreach (CharacterConfig character in Singleton<ConfigManager>.Instance.Character.CharacterList)
        {
            string prefab = "Escor" + character.Id;
            Resources.PrefabComponents[prefab] = new System.Type[] { typeof(EscorItem) };
            configs.Add(new ActorSpecialConfig.Config(character.Id, prefab));
        }
        carts.configList = configs.ToArray();
        go.SetActive(true);
    }

    /// <summary>A widget's reference to the panel that holds it, in place of its blank stand-in.</summary>
    private static T Own<T>(T blank, T panel) where T : Component
    {
        Object.DestroyImmediate(blank.gameObject);
        return panel;
    }

    /// <summary>The map's levels in the table's order, each line from a level to the next.</summary>
    private static void SetMapLevels(List<ExploreMapItem> mapList, List<ExploreMapLine> lines)
    {
        for (int i = 0; i < mapList.Count; ++i)
        {
            mapList[i].levelId = i + 1;
        }
        for (int i = 0; i < lines.Count; ++i)
        {
            lines[i].startLevelId = i + 1;
            lines[i].endLevelId = i + 2;
        }
    }
}
