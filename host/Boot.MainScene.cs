// The main scene's objects, made each time the main level loads, as Unity loads them with the
// scene: the main-scene managers (with the actors' places and art), the HUD root of the actors'
// name plates, and the main screen, a panel whose system grid holds one SystemButton per system
// (each area adds its systems in its own Boot.<Area>.cs), with the chat preview and the
// limit-time challenge countdown.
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
        CreateCharacterResources(scene.transform);
        // The knives' and pets' scene models by resource id (the stand-in's pets all use texture 1),
        // each following its owner, and the knife's effect by its texture.
        ActorAttachEffectConfig.Config knifeFx = new ActorAttachEffectConfig.Config();
        knifeFx.texture = 1;
        knifeFx.fxPrefab = "KnifeFx1";
        scene.AddComponent<ActorAttachEffectConfig>().configList.Add(knifeFx);
        ActorSpecialConfig knives = Child(scene.transform, "KnifeConfig").AddComponent<ActorSpecialConfig>();
        knives.type = ActorSpecialConfig.ResourceType.Knife;
        knives.configList = new ActorSpecialConfig.Config[] { new ActorSpecialConfig.Config(1, "Knife1") };
        ActorSpecialConfig pigs = Child(scene.transform, "PigConfig").AddComponent<ActorSpecialConfig>();
        pigs.type = ActorSpecialConfig.ResourceType.pig;
        pigs.configList = new ActorSpecialConfig.Config[] { new ActorSpecialConfig.Config(1, "Pig1") };
        Resources.PrefabComponents["Knife1"] = new System.Type[] { typeof(ActorOrienter) };
        Resources.PrefabBuilders["Knife1"] = go => Resources.Carry(go, typeof(ActorFollow));
        Resources.PrefabComponents["Pig1"] = new System.Type[] { typeof(ActorOrienter), typeof(ActorFollow) };
        // The palette: white, with the stage colours (from index 36) going green, blue, purple, orange,
        // and the explore heads' hp colours (68 to 70) green, yellow, red.
        Color[] colors = new Color[71];
        for (int i = 0; i < colors.Length; ++i)
        {
            colors[i] = Color.white;
        }
        colors[ColorConfig.STAGE_COLOR_START + 1] = Color.green;
        colors[ColorConfig.STAGE_COLOR_START + 2] = Color.blue;
        colors[ColorConfig.STAGE_COLOR_START + 3] = new Color(0.6f, 0.2f, 0.8f);
        colors[ColorConfig.STAGE_COLOR_START + 4] = new Color(1f, 0.5f, 0f);
        colors[68] = Color.green;
        colors[69] = new Color(1f, 1f, 0f);
        colors[70] = Color.red;
        scene.AddComponent<ColorConfig>().colorConfigs = colors;
        scene.AddComponent<MainSceneManager>();
        MainSceneUIManager uiManager = scene.AddComponent<MainSceneUIManager>();
        uiManager.systemItemList = systems;
        MainSceneActorUtil actorUtil = scene.AddComponent<MainSceneActorUtil>();
        actorUtil.playerLocation = new List<Vector3> { new Vector3(0f, 0f, 0f), new Vector3(-2f, 0f, 0f) };
        actorUtil.leftBorder = -4f;
        actorUtil.rightBorder = 4f;

        GameObject root = new GameObject("UI Root (Main)");
        root.SetActive(false);
        root.AddComponent<UIRoot>();
        // The overhead plates and bubbles of the scene's actors, and their title badges.
        MainSceneHUDRoot hud = Child(root.transform, "HUDRoot").AddComponent<MainSceneHUDRoot>();
        hud.playerTittlePrefab = (GameObject)Resources.Load("PlayerHeadPanel");
        hud.npcTittlePrefab = (GameObject)Resources.Load("NpcHeadPanel");
        hud.bubblePrefab = (GameObject)Resources.Load("MainSceneBubble");
        Child(root.transform, "GlobalDynamicRoot").AddComponent<GlobalDynamicRoot>().titleItem =
            ((GameObject)Resources.Load("PlayerTitlePanel")).GetComponent<PlayerTitlePanel>();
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
        CreateCharacterInfotip(grid.systemGrid.transform.Find(SystemType.Character.ToString()));
        uiManager.chatPreviewPanel = CreateChatPreview(panel.transform);
        GameObject notice = Child(panel.transform, "LimitTimeChallengeNotice");
        notice.SetActive(false);
        notice.AddComponent<LimitTimeChallengeTimeNotice>().countDownLab = Child(notice.transform, "countDownLab").AddComponent<UILabel>();
        notice.SetActive(true);
        GameObject trigger = Child(panel.transform, "HomeTrigger");
        trigger.SetActive(false);
        MainPanelTrigger homeTrigger = trigger.AddComponent<MainPanelTrigger>();
        homeTrigger.condition = SceneType.Home;
        homeTrigger.activate = new List<EventDelegate> { new EventDelegate(() => grid.systemGrid.gameObject.SetActive(true)) };
        homeTrigger.deactive = new List<EventDelegate> { new EventDelegate(() => grid.systemGrid.gameObject.SetActive(false)) };
        root.SetActive(true);
        scene.SetActive(true);
        trigger.SetActive(true);
        openClose.Open(true);
    }

    /// <summary>The chat preview line of the main screen: it opens when a chat line comes.</summary>
    private static OpenClosePanel CreateChatPreview(Transform panel)
    {
        GameObject go = Child(panel, "ChatPreview");
        go.SetActive(false);
        OpenClosePanel openClose = go.AddComponent<OpenClosePanel>();
        openClose.panelGroup = PanelGroup.Popup;
        MainSceneChatPreview preview = go.AddComponent<MainSceneChatPreview>();
        preview.chatTrigger = Child(go.transform, "chatTrigger").AddComponent<UIEventTrigger>();
        GameObject label = Child(go.transform, "labelChat");
        preview.labelPoolRewardInfo = label.AddComponent<UILabel>();
        label.AddComponent<UILabelEmoji>();
        go.SetActive(true);
        return openClose;
    }

    /// <summary>
    /// The red dot of the character button: lit while any character can be unlocked, upgraded or
    /// trained.
    /// </summary>
    private static void CreateCharacterInfotip(Transform button)
    {
        GameObject go = Child(button, "Infotip");
        CharacterInfotip infotip = go.AddComponent<CharacterInfotip>();
        infotip.characterExtraType = CharacterInfotip.CharacterCombinationType.Any;
        infotip.characterType = (CharacterInfotip.CharacterInfoType)((1 << 11) - 1);
        infotip.tipRoot = Child(go.transform, "tipRoot");
        infotip.icon = infotip.tipRoot.AddComponent<UISprite>();
    }

    /// <summary>
    /// The characters' art: each character's head and portrait sprites, its portrait texture (the
    /// archive's pictures name it by its place in the list) and scene model (a placeholder carrying
    /// the actor's parts, its binder set to the character) by resource id and stage.
    /// </summary>
    private static void CreateCharacterResources(Transform scene)
    {
        CharacterResourceConfig config = Child(scene, "CharacterResourceConfig").AddComponent<CharacterResourceConfig>();
        config.characterConfigs = new List<CharacterResourceConfig.CharacterResource>();
        CharacterPortraitConfigs portraits = Child(scene, "CharacterPortraitConfigs").AddComponent<CharacterPortraitConfigs>();
        portraits.characterConfigs = new List<CharacterPortraitConfigs.CharacterPortraitConfig>();
        portraits.portraitConfigs = new List<CharacterPortraitConfigs.PortraitConfig>();
        foreach (CharacterConfig character in Singleton<ConfigManager>.Instance.Character.CharacterList)
        {
            CharacterResourceConfig.CharacterResource resource = new CharacterResourceConfig.CharacterResource();
            resource.id = character.ResourceId;
            resource.prefab = "Hero" + character.ResourceId;
            resource.simplePrefab = "Hero" + character.ResourceId + "Simple";
            resource.headPortrait = "Head" + character.ResourceId;
            resource.portrait = "Portrait" + character.ResourceId;
            config.characterConfigs.Add(resource);
            CharacterPortraitConfigs.CharacterPortraitConfig portrait = new CharacterPortraitConfigs.CharacterPortraitConfig();
            portrait.id = character.ResourceId;
            portrait.index = portraits.portraitConfigs.Count;
            portraits.characterConfigs.Add(portrait);
            CharacterPortraitConfigs.PortraitConfig texture = new CharacterPortraitConfigs.PortraitConfig();
            texture.portraitTextureName = resource.portrait;
            portraits.portraitConfigs.Add(texture);
            Resources.PrefabComponents[resource.simplePrefab] = new System.Type[]
            {
                typeof(ActorBasicStateLite), typeof(ActorAttachPoint), typeof(ActorOrienter), typeof(ActorController), typeof(PlayerCommand), typeof(PlayerBinder)
            };
            GameObject model = (GameObject)Resources.Load(resource.simplePrefab);
            model.GetComponent<ActorAttachPoint>().baseTransform = model.transform;
            model.GetComponent<PlayerBinder>().characterId = character.Id;
            model.GetComponent<PlayerBinder>().tittleOffset = new Vector3(0f, 2f, 0f);
        }
    }

    static partial void AddMainScenePanels(List<UIManager.PanelPrefabConfig> list)
    {
        list.Add(PanelConfig(PanelType.ItemTipPanel, "ItemTipsPanel", UIGroupType.Main));
        // A simple tip (a sign-in day's reward): a prefab of its own that holds the item tip's script.
        list.Add(PanelConfig(PanelType.SimpleItemTipsPanel, "SimpleItemTipsPanel", UIGroupType.Main));
        Resources.PrefabBuilders["SimpleItemTipsPanel"] = go => HideLinkTemplate((ItemTipsPanel)Resources.Carry(go, typeof(ItemTipsPanel)));
        // The character screen is not in the first commit: its placeholder only opens and closes
        // (its close button), which CharacterInfotip reads.
        list.Add(PanelConfig(PanelType.CharacterPanel, "CharacterPanel", UIGroupType.Main));
        PrefabButtons("CharacterPanel", go => Button(Child(go.transform, "closeBtn"), go.GetComponent<OpenClosePanel>().ClosePanel));
        // The other player's details (listed in Boot.cs): its character list holds one character
        // head, the template of the others.
        Resources.PrefabComponents["CharacterItemInfo"] = new System.Type[] { typeof(CharacterHeadIcon) };
        OtherPlayerInfo prefab = ((GameObject)Resources.Load("OtherPlayerInfo")).GetComponent<OtherPlayerInfo>();
        if (prefab.characters.GetComponentInChildren<CharacterItemInfo>() == null)
        {
            Resources.Placeholder("CharacterItemInfo").transform.SetParent(prefab.characters.transform, false);
        }
    }

    static partial void AddMainSceneSystems(List<SystemItem> systems);
    static partial void AddMainSceneSystems(List<SystemItem> systems)
    {
        // The chat preview's click opens this system's panel.
        systems.Add(MainScreenSystem(SystemType.Chat, PanelType.ChatPanel));
        systems.Add(MainScreenSystem(SystemType.Character, PanelType.CharacterPanel));
    }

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

    /// <summary>An item tip's link row: a hidden template in the link grid, copied there for each link.</summary>
    private static void HideLinkTemplate(ItemTipsPanel tips)
    {
        Nest(tips.gridLink.gameObject, tips.linkTemplate);
        tips.linkTemplate.gameObject.SetActive(false);
    }

    private static GameObject Child(Transform parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return go;
    }
}
