// The start: does Unity's part when the player opens the game, and no more. Starts the game-server
// stand-in in-process (unless given a URL), creates the objects of the first scene with their
// inspector values, and the login scene's objects whenever that scene loads; then hands over to the
// frame loop (Engine.RunFrames).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public static partial class Boot
{
    /// <summary>The scene the game opens with: it holds the managers; GameInitializer then loads the login scene.</summary>
    public const string FIRST_SCENE = "Start";
    public const string LOGIN_SCENE = "Login";

    /// <summary>The in-process game-server stand-in; null when the host was given a server URL.</summary>
    public static GameServer.Server Server;

    /// <summary>Boots the game. serverUrl: a running stand-in's base URL, or null to start one here;
    /// updateFolder: the folder that one's update server serves (null for its own); subPackBuild: the
    /// sub-package build (the game's own start), whose first scene updates through GameSubPackManager;
    /// false for the plain build, which updates through LhslGameUpdate.</summary>
    public static void Start(string serverUrl = null, string dataRoot = null, string updateFolder = null, bool subPackBuild = true)
    {
        Stop();
        Application.DataRoot = dataRoot ?? Path.Combine(Path.GetTempPath(), "game-data-" + Guid.NewGuid().ToString("N"));
        if (serverUrl == null)
        {
            Server = new GameServer.Server();
            Server.UpdateFolder = updateFolder ?? Server.UpdateFolder;
            // In this process the stand-in keeps the game's time, which runs a fixed step a frame.
            DateTime wallStart = DateTime.UtcNow;
            float gameStart = Time.realtimeSinceStartup;
            Server.World.Clock = () => wallStart.AddSeconds(Time.realtimeSinceStartup - gameStart);
            Server.Start();
            serverUrl = Server.BaseUrl;
        }
        if (!serverUrl.EndsWith("/"))
        {
            serverUrl += "/";
        }
        HttpLogMgr.url = serverUrl + "log";
        // The project's script order: a panel's OpenClosePanel starts (and hides a closed panel)
        // after the panel's own script has started and subscribed to its open event.
        Engine.ExecutionOrder[typeof(OpenClosePanel)] = 100;
        // The first scene is open when its objects wake.
        SceneManager.LoadScene(FIRST_SCENE);
        Engine.RunFrame();

        // The objects that live through every scene: the game's managers, each on its own root.
        Create<TimerEventMgr>();
        Create<TimeManager>();
        Create<ResourceManager>();
        Create<AssetBundleManager>();
        Create<GameUpdate.ResourceManagerImpl>();
        Create<GameUpdate.GameUpdateManager>();
        Create<GameUpdate.ResourceUpdateManager>();
        Create<PrefabConfig>();
        Create<LevelLoader>();
        Create<LevelManager>();
        Create<GameSceneManager>();
        Create<ConfigManager>();
        Create<UnityNetWork>();
        Create<HttpSynRequestMgr>();
        Create<ResourceDownloadManager>();
        Create<GameLogCacheManager>();
        Create<LoginManager>(login =>
        {
            login.gameServerURL = serverUrl;
            login.androidGameServerURL = serverUrl;
            login.announcementURL = serverUrl;
            login.androidAnnouncementURL = serverUrl;
            login.loginServerURL = serverUrl + "login";
            login.lastServerCacheURL = serverUrl + "lastserver";
        });
        GameObject uiRoot = Persistent("UI Root");
        uiRoot.AddComponent<UIRoot>();
        Create<UIManager>(ui =>
        {
            ui.mainUIRoot = uiRoot.GetComponent<UIRoot>();
            ui.panelPrefabConfigList = PanelPrefabConfigs();
            ui.mainPreloadPanelList = new List<PanelType>();
            ui.mainOtherPanelList = _mainOtherPanels;
        });
        // The network lock overlay has a persistent UI root of its own: UIManager switches its UI
        // root off while a level loads, which would stop the overlay's closing on the way.
        GameObject lockRoot = Persistent("UI Root (Lock)");
        lockRoot.AddComponent<UIRoot>();
        CreateLockMsgPanel(lockRoot.transform);
        Create<AlertMgr>();
        Create<ColorConfig>();
        Create<AtlasUnloaderManager>();
        Create<ActorResourceManager>();
        Create<EffectManager>();
        Create<BuffManager>();
        Create<PassiveSkillManager>();
        Create<SceneBuffManager>();
        Create<SceneSkillManager>();
        Create<SceneBuffUtil>();
        Create<SceneSkillUtil>();
        Create<TaskManager>();
        Create<GameInitializer>(init =>
        {
            init.firstLevel = LOGIN_SCENE;
            init.loginLevel = LOGIN_SCENE;
            init.firstLoadPrefabList = new List<TagNamePair>();
            init.gameStartAsyncPreloadPrefabList = new List<TagNamePair>();
            init.needAdaptiveMachineList = new List<NeedAdaptiveMachine>();
        });

        Create<GameManager>(game => game.gameVersion = "1.0.0");
        Create<NotificationManager>();
        // The update driver holds GameInitializer back until the game is up to date.
        CreateUpdateObjects(serverUrl, subPackBuild);
        // The login scene's own objects come with it each time it loads.
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    private static void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (scene.name == LOGIN_SCENE)
        {
            CreateLoginScreen();
        }
        // Each area's scene objects, in its own file (Boot.<Area>.cs).
        OnMainSceneLoaded(scene.name);
        OnBattleSceneLoaded(scene.name);
    }

    static partial void OnMainSceneLoaded(string sceneName);
    static partial void OnBattleSceneLoaded(string sceneName);

    /// <summary>Ends a previous boot in this process: its objects and its server.</summary>
    public static void Stop()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
        Engine.Reset();
        // The channel connector chosen by the last boot goes with it, as a new run of the player
        // starts with fresh statics.
        typeof(PlatformUtil).GetField("_sdkConnector", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        MainSceneUIManager.SetCurSystem(SystemType.None);
        AppConst.isMini = false;
        AppConst.allResourceUpdateSuccessed = false;
        Global.isEnableAtlasUnloader = false;
        if (Server != null)
        {
            Server.Stop();
            Server = null;
        }
    }

    private static GameObject Persistent(string name)
    {
        GameObject go = new GameObject(name);
        go.AddComponent<DontDestroyOnLoad>();
        return go;
    }

    /// <summary>A persistent object carrying T, with its inspector values set before it wakes.</summary>
    private static T Create<T>(Action<T> inspector = null) where T : MonoBehaviour
    {
        GameObject go = Persistent(typeof(T).Name);
        go.SetActive(false);
        T component = go.AddComponent<T>();
        if (inspector != null)
        {
            inspector(component);
        }
        go.SetActive(true);
        return component;
    }

    /// <summary>The panels that UIManager makes from prefabs: their scripts carry OpenClosePanel.</summary>
    /// <summary>
    /// Panels loaded on entering the main level, as the main scene's UIManager lists them, so that
    /// their scripts have started before they first open.
    /// </summary>
    private static List<PanelType> _mainOtherPanels;

    private static List<UIManager.PanelPrefabConfig> PanelPrefabConfigs()
    {
        _mainOtherPanels = new List<PanelType>();
        List<UIManager.PanelPrefabConfig> list = new List<UIManager.PanelPrefabConfig>();
        list.Add(PanelConfig(PanelType.AlertMessage, "AlertMessage", UIGroupType.GlobalShared));
        // The buttons' labels sit under the buttons, which a simple tip hides.
        Resources.PrefabBuilders["AlertMessage"] = go =>
        {
            AlertItemMessage alert = go.GetComponent<AlertItemMessage>();
            Nest(alert.btnItemYesChoice.gameObject, alert.labItemYesChoice);
            Nest(alert.btnItemNoChoice.gameObject, alert.labItemNoChoice);
        };
        list.Add(PanelConfig(PanelType.OtherPlayerInfoPanel, "OtherPlayerInfo", UIGroupType.Main));
        list.Add(PanelConfig(PanelType.ArenaPanel, "ArenaPanel", UIGroupType.Main));
        list.Add(PanelConfig(PanelType.ShopPanel, "ShopPanel", UIGroupType.Main));
        list.Add(PanelConfig(PanelType.EventMenuPanel, "EventMenuPanel", UIGroupType.Main));
        list.Add(PanelConfig(PanelType.CharacterShowPanel, "CharacterShowPanel", UIGroupType.Main));
        list.Add(PanelConfig(PanelType.TotalRewardTipsPanel, "TotalRewardPanel", UIGroupType.Main));
        list.Add(PanelConfig(PanelType.FightQuitPanel, "FightQuitPanel", UIGroupType.Battle));
        // Each area's panels, in its own file (Boot.<Area>.cs).
        AddMainScenePanels(list);
        AddBattlePanels(list);
        AddTitlePanels(list);
        AddArchiveArenaPanels(list);
        AddRechargePanels(list);
        AddExplorePanels(list);
        AddUpdatePanels(list);
        ItemIconButtons(list);
        return list;
    }

    static partial void AddMainScenePanels(List<UIManager.PanelPrefabConfig> list);
    static partial void AddBattlePanels(List<UIManager.PanelPrefabConfig> list);
    static partial void AddTitlePanels(List<UIManager.PanelPrefabConfig> list);
    static partial void AddArchiveArenaPanels(List<UIManager.PanelPrefabConfig> list);
    static partial void AddRechargePanels(List<UIManager.PanelPrefabConfig> list);
    static partial void AddExplorePanels(List<UIManager.PanelPrefabConfig> list);
    static partial void AddUpdatePanels(List<UIManager.PanelPrefabConfig> list);

    private static UIManager.PanelPrefabConfig PanelConfig(PanelType type, string prefab, UIGroupType group)
    {
        UIManager.PanelPrefabConfig config = new UIManager.PanelPrefabConfig();
        config.type = type;
        config.name = prefab;
        config.group = group;
        // A panel prefab carries OpenClosePanel beside its script.
        Resources.PrefabComponents[prefab] = new Type[] { typeof(OpenClosePanel) };
        return config;
    }

    private static void CreateLockMsgPanel(Transform uiRoot)
    {
        GameObject go = new GameObject("LockMsgPanel");
        go.SetActive(false);
        go.transform.SetParent(uiRoot, false);
        go.AddComponent<OpenClosePanel>();
        LockMsgPanel panel = go.AddComponent<LockMsgPanel>();
        panel.msgNotice = new GameObject("msgNotice");
        panel.msgNotice.transform.SetParent(go.transform, false);
        panel.delayShowNotice = 1f;
        go.SetActive(true);
    }

    /// <summary>
    /// The login scene's screen: the login, create-character and announcement panels under one
    /// root, wired to each other as in the scene.
    /// </summary>
    private static void CreateLoginScreen()
    {
        GameObject root = new GameObject("UI Root (Login)");
        root.SetActive(false);
        root.AddComponent<UIRoot>();
        LoginMainPanel main = Instance<LoginMainPanel>("LoginMainPanel", root.transform);
        LoginPanel login = Instance<LoginPanel>("LoginPanel", root.transform);
        CreateCharacterPanel create = Instance<CreateCharacterPanel>("CreateCharacterPanel", root.transform);
        Instance<LoginAnnouncementPanel>("LoginAnnouncementPanel", root.transform);
        Wire(ref main.loginPanel, login.GetComponent<OpenClosePanel>());
        Wire(ref main.createCharacterPanel, create.GetComponent<OpenClosePanel>());
        Wire(ref login.loginMainPanel, main);
        Wire(ref create.loginPanelManager, main);
        // Each channel's widgets sit in the group the login panel shows for that channel.
        Nest(login.normalLoginPanel, login.userName, login.passWord, login.loginButton, login.browseServerButton, login.quickStartBtn, login.currentServer);
        Nest(login.platformLoginPanel, login.startGameBtnPlatform, login.switchAccountBtnPlatform, login.browseServerBtnPlatform, login.currentServerPlatform);
        Nest(login.tencentLoginPanel, login.browseServerBtnTencent, login.qqGameBtnTencent, login.wechatGameBtnTencent, login.startGameTencentBtn,
            login.currentServerTencent, login.currentUserName, login.logoutBtn);
        // The name input's limit, which its prefab sets (the game's data names none; the random
        // names are up to 9 letters).
        create.nameInput.characterLimit = 12;
        root.SetActive(true);
    }

    private static T Instance<T>(string prefab, Transform parent) where T : Component
    {
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load<GameObject>(prefab), parent);
        go.name = prefab;
        return go.GetComponent<T>();
    }

    /// <summary>Puts a prefab's widgets inside the part that its panel shows and hides.</summary>
    private static void Nest(GameObject group, params Component[] widgets)
    {
        foreach (Component widget in widgets)
        {
            widget.transform.SetParent(group.transform, false);
        }
    }

    /// <summary>Points a reference at the real object in place of the prefab's blank one.</summary>
    private static void Wire<T>(ref T field, T value) where T : Component
    {
        if (field != null)
        {
            UnityEngine.Object.DestroyImmediate(field.gameObject);
        }
        field = value;
    }
}
