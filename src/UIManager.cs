/*
 * A singleton that owns the game's UI panels and the grouped roots that hold them. It keeps a
 * registry of panel instances keyed by PanelType, creates panel and group prefabs through
 * ResourceManager (at once or asynchronously), opens and closes panels, and tracks which panels
 * are open and which Main-group panel sits on top. On level unload it closes everything,
 * deactivates groups and destroys non-resident panels. On level load it re-activates the groups;
 * for Main and Battle scenes a coroutine pauses level start while the repeating Tick timer polls
 * finished async loads, builds groups and panels, and counts down preload panels. CurUiGroupType
 * must be set before the load event, because OnLevelLoaded reads it. The class also hands out
 * cached desaturated copies of palette materials.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIManager : Singleton<UIManager>
{
    // reference
    public UIRoot mainUIRoot;
    /// <summary>
    /// Copied into _panelPrefabConfigDict in Awake and then set to null; a duplicate PanelType
    /// makes Dictionary.Add throw there.
    /// </summary>
    public List<PanelPrefabConfig> panelPrefabConfigList;
    /// <summary>
    /// Queued at high priority when the Main group activates; each started load is counted in
    /// _preloadPanelLoadingCount, which IsUIGroupLoaded waits on.
    /// </summary>
    public List<PanelType> mainPreloadPanelList;
    /// <summary>
    /// Queued at low priority after the preload list; its count does not gate IsUIGroupLoaded.
    /// </summary>
    public List<PanelType> mainOtherPanelList;

    /// <summary>
    /// Prefab names passed to ResourceManager.CreateInstance by ActiveUIResourceConfig.
    /// </summary>
    public string mainResourceConfig = "Main Resource Config";
    public string battleResourceConfig = "Battle Resource Config";

    // data
    private bool _isPreloadPanelLoaded = false;
    /// <summary>
    /// Incremented per async preload started in LoadUIGroupPanelAsync, decremented by
    /// UpdatePanelLoadingState as Tick finishes each one, and zeroed on level unload. The matching
    /// loaded flags are never cleared in this class, so each list is queued only until it has
    /// completed once.
    /// </summary>
    private int _preloadPanelLoadingCount = 0;
    private bool _isOtherPanelLoaded = false;
    private int _otherPanelLoadingCount = 0;

    // callback
    public event Callback<PanelType> OnPanelStartOpenEvent;
    /// <summary>
    /// Raised from OnPanelFinishOpen with the panel's type.
    /// </summary>
    public event Callback<PanelType> OnPanelFinishOpenEvent;
    public event Callback<PanelType> OnPanelStartCloseEvent;
    public event Callback<PanelType> OnPanelFinishCloseEvent;
    /// <summary>
    /// Raised by CreateUIGroup after a new group root is attached and activated.
    /// </summary>
    public event Callback<UIGroupType> UIGroupLoadedEvent;
    /// <summary>
    /// Raised by ShowPopNotice with the notice text.
    /// </summary>
    public event Callback<string> OnNewPopNoticeEvent;
    public event Callback CancelDelayShowPopEvent;

    #region 属性
    /// <summary>
    /// Shader names looked up with Shader.Find when a palette material needs a desaturated copy.
    /// </summary>
    public const string DEFAULT_DESATURATE_PALETTE_SHADER = "Unlit/Transparent Desaturate (Palette)";
    public const string DEFAULT_DESATURATE_PALETTE_BILINEAR_SHADER = "Unlit/Transparent Desaturate (Palette bilinear)";
    /// <summary>
    /// Matched with Contains; a bilinear shader name does not contain this keyword because the
    /// closing parenthesis differs, so the two cases are exclusive.
    /// </summary>
    public const string PALETTE_SHADER_KEYWORD = "(Palette)";
    public const string PALETTE_BILINEAR_SHADER_KEYWORD = "(Palette bilinear)";
    /// <summary>
    /// Appended to the source material's name, e.g. "Hero" becomes "Hero Desaturate".
    /// </summary>
    public const string DESATURATE_POSTFIX = " Desaturate";

    public const string ON_CLICK_EVENT = "OnClick";
    public const string ON_PRESS_EVENT = "OnPress";

    /// <summary>
    /// Layer assigned to the root object of panels whose config has isTop set.
    /// </summary>
    public const string TOP_CAMERA_LAY = "NGUITop";

    private Dictionary<PanelType, PanelPrefabConfig> _panelPrefabConfigDict = new Dictionary<PanelType, PanelPrefabConfig>();
    /// <summary>
    /// Sentinel returned when a PanelType has no config; callers detect it by type None or an empty
    /// name.
    /// </summary>
    private PanelPrefabConfig _emptyPanelPrefabConfig = new PanelPrefabConfig { group = UIGroupType.Count, type = PanelType.None, name = string.Empty };

    public Material desaturateMaterial;
    public Material desaturatePaletteMaterial;
    /// <summary>
    /// Keyed by the source material's name, so two materials sharing a name get the same
    /// desaturated copy.
    /// </summary>
    private Dictionary<string, Material> _desaturatePaletteMaterials = new Dictionary<string, Material>();

    public Material DesaturateMaterial { get { return desaturateMaterial; } }
    public Material DesaturatePaletteMaterial { get { return desaturatePaletteMaterial; } }

    /// <summary>
    /// Palette-shader materials get a copy using the matching desaturate palette shader, built once
    /// and cached; any other material, or a failed shader lookup, gets the shared
    /// desaturateMaterial.
    /// </summary>
    public Material GetDesaturateMaterial(Material srcMaterial)
    {
        var matName = srcMaterial.name;
        var srcShader = srcMaterial.shader;
        // A missing shader becomes an empty name, so neither keyword matches and the shared
        // material is returned.
        var shaderName = srcShader != null ? srcShader.name : string.Empty;
        var isPaletteShader = shaderName.Contains(PALETTE_SHADER_KEYWORD);
        var isPaletteBilinearShader = shaderName.Contains(PALETTE_BILINEAR_SHADER_KEYWORD);
        if (isPaletteShader || isPaletteBilinearShader)
        {
            Material outMaterial = null;
            if (_desaturatePaletteMaterials.TryGetValue(matName, out outMaterial))
            {
                return outMaterial;
            }

            var desaturatePaletteShader = Shader.Find(isPaletteShader ? DEFAULT_DESATURATE_PALETTE_SHADER : DEFAULT_DESATURATE_PALETTE_BILINEAR_SHADER);
            // The fallback is not cached, so a later call tries Shader.Find again.
            if (desaturatePaletteShader == null)
            {
                if (Global.DEBUG)
                {
                    Debug.LogWarning("Failed to find default desaturate palette shader.");
                }

                return desaturateMaterial;
            }
            
            // The copy keeps the source's properties; only name, flags, main texture and shader
            // are overridden below.
            outMaterial = new Material(srcMaterial);
            outMaterial.name = matName + DESATURATE_POSTFIX;
            // HideAndDontSave keeps the copy out of the hierarchy and out of scene unloading, so
            // the cache entry stays valid across levels.
            outMaterial.hideFlags = HideFlags.HideAndDontSave;
            outMaterial.mainTexture = null;
            outMaterial.shader = desaturatePaletteShader;
            _desaturatePaletteMaterials.Add(matName, outMaterial);
            return outMaterial;
        }
        else
        {
            return desaturateMaterial;
        }
    }

    /// <summary>
    /// The setter shifts the old value into PreUiGroupType; setting the same value twice makes both
    /// equal.
    /// </summary>
    public UIGroupType CurUiGroupType { get { return _curUiGroupType; } set { _preUiGroupType = _curUiGroupType; _curUiGroupType = value; } }
    public UIGroupType PreUiGroupType { get { return _preUiGroupType; } }

    /// <summary>
    /// Indexed by (int)UIGroupType with Count as the length; a slot is null until CreateUIGroup
    /// fills it.
    /// </summary>
    private Transform[] _uiGroupList = new Transform[(int)UIGroupType.Count];

    /// <summary>
    /// Indexed by (int)UIGroupType, so the order must match the enum's values from Main through
    /// IchigoTrial.
    /// </summary>
    private static readonly string[] PANEL_GROUP_PREFAB = new string[]
    {
        "UI Root Main",         // Main
		"UI Root Battle",       // Battle
		"UI Root PVP3",         // PVP3
		"UI Root Shared",       // Global Shared
		"UI Root Battle Shared",// Battle Shared
		"UI Root Login",        // Login
        "UI Root Battle WorldBoss",    // WorldBoss
        "UI Root Battle IchigoTrial" // 一番隊－隱秘機動
	};
    /// <summary>
    /// Starts at Count, meaning no group chosen yet; GetUISceneType maps Count to Max.
    /// </summary>
    private UIGroupType _curUiGroupType = UIGroupType.Count;
    private UIGroupType _preUiGroupType = UIGroupType.Count;

    /// <summary>
    /// Recomputed by UpdateTopOpendedPanel whenever a Main-group panel starts opening or closing.
    /// </summary>
    private PanelType _topOpenedPanel = PanelType.None;

    // 当前已经打开的面板
    private List<OpenClosePanel> _curOpenedPanelList = new List<OpenClosePanel>();
    /// <summary>
    /// Snapshot used by CloseAllPanel so the loop is not affected when a closing panel removes
    /// itself from _curOpenedPanelList through OnPanelStartClose.
    /// </summary>
    private List<OpenClosePanel> _tempOpenedPanelList = new List<OpenClosePanel>();

    // <PanelType, OpenClosePanel script> 已经注册的面板
    private Dictionary<PanelType, OpenClosePanel> _panelDict = new Dictionary<PanelType, OpenClosePanel>();

    // 待加载的uiGroup列表
    private List<UIGroupType> _uiGroupAsyncLoadList = new List<UIGroupType>();
    // 待加载的panel列表
    private List<PanelType> _panleAsyncLoadList = new List<PanelType>();

    /// <summary>
    /// Arguments of an open deferred by OpenPanel or OpenPanelClosePrePanel, plus the timer that
    /// fires it, so ClosePanel can cancel it.
    /// </summary>
    public class AsyncOpenTask
    {
        public TimerEvent timer;
        public OpenClosePanel panel;
        public bool noTween;
        public object param;
        public OpenClosePanel prePanel;
    }
    private List<AsyncOpenTask> _asyncOpenTaskList = new List<AsyncOpenTask>();

    /// <summary>
    /// True when no group load is pending and every preload panel has finished; the low-priority
    /// panels are not counted. LevelStartPreload polls this.
    /// </summary>
    public bool IsUIGroupLoaded { get { return _uiGroupAsyncLoadList.Count == 0 && _preloadPanelLoadingCount == 0; } }

    // AtlasUnload
    private GameObject _mainResourceConfig = null;
    private GameObject _battleResourceConfig = null;
    /// <summary>
    /// Taken from the first activated group root that has the component; it stays null and is
    /// retried until one does.
    /// </summary>
    private AtlasUnloaderList _atlasUnloaderList = null;

    // timer
    private TimerEvent _timer;

    /// <summary>
    /// Serializable so panelPrefabConfigList can be edited in the inspector.
    /// </summary>
    [System.Serializable]
    public struct PanelPrefabConfig
    {
        public UIGroupType group;
        public PanelType type;
        public string name;
        /// <summary>
        /// Resident panels survive OnLevelUnload; others are destroyed there.
        /// </summary>
        public bool isResident;
        /// <summary>
        /// Checked after creation in LoadPanel and Tick to move the panel to TOP_CAMERA_LAY.
        /// </summary>
        public bool isTop;
    }
    #endregion

    #region Monobehaviour方法
    protected override void Awake()
    {
        // The base singleton setup runs before the config cache and subscriptions below.
        base.Awake();

        if (mainUIRoot == null)
        {
            if (Global.DEBUG)
            {
                Debug.LogError("Main ui Root not bind!");
            }
        }

        // 缓存panel配置
        for (int i = 0; i < panelPrefabConfigList.Count; ++i)
        {
            var config = panelPrefabConfigList[i];
            _panelPrefabConfigDict.Add(config.type, config);
        }
        // Released after caching; only the dictionary is read from here on.
        panelPrefabConfigList = null;

        var levelMgr = Singleton<LevelManager>.Instance;
        // Level events drive the teardown and rebuild of UI, so these must be hooked before the
        // first level change.
        levelMgr.LevelStartLoadingEvent += OnLevelUnload;
        levelMgr.LevelLoadedEvent += OnLevelLoaded;

        // timer
        _timer = TimerEventMgr.Instance.Add(0f, Tick, 0, 0.01f, TimeType.Unscaled);
    }
    protected override void OnDestroy()
    {
        var levelMgr = Singleton<LevelManager>.Instance;
        // Guards the case where the LevelManager instance is already gone when this object is
        // destroyed.
        if (levelMgr != null)
        {
            levelMgr.LevelStartLoadingEvent -= OnLevelUnload;
            levelMgr.LevelLoadedEvent -= OnLevelLoaded;
        }

        if (_timer != null)
        {
            // Cancelling stops Tick from running after this object is destroyed.
            _timer.Cancel();
            _timer = null;
        }

        base.OnDestroy();
    }
    #endregion

    #region 场景加载回调
    /// <summary>
    /// Runs at level start-loading: closes panels without tweening, hides the root and resource
    /// configs, drops pending async work, deactivates groups, destroys non-resident panels, resets
    /// EasyTouch and unloads atlases.
    /// </summary>
    private void OnLevelUnload(string levelName)
    {
        // close all panel
        CloseAllPanel(true);

        // deactive mainUIRoot
        mainUIRoot.gameObject.SetActive(false);

        // deactive resource config
        if (_mainResourceConfig != null)
        {
            _mainResourceConfig.SetActive(false);
        }
        if (_battleResourceConfig != null)
        {
            _battleResourceConfig.SetActive(false);
        }

        // reset
        _uiGroupAsyncLoadList.Clear();
        // Clearing the queues means loads still in flight are never picked up by Tick.
        _panleAsyncLoadList.Clear();
        _preloadPanelLoadingCount = 0;
        _otherPanelLoadingCount = 0;

        // deactive ui groups
        int length = _uiGroupList.Length;
        for (int i = 0; i < length; ++i)
        {
            Transform uiGroup = _uiGroupList[i];
            if (uiGroup != null)
            {
                DeactiveUIGroup(uiGroup);
            }
        }

        // 释放非驻留的panel
        foreach (var pair in _panelDict)
        {
            var panelType = pair.Key;
            var config = FindPanlePrefabConfig(panelType);
            // Registered panels with no config are neither destroyed nor touched.
            if (config.type == PanelType.None)
            {
                continue;
            }

            // Entries are left in _panelDict by this loop; only UnregisterPanel removes them.
            // Object.Destroy is deferred to the end of the frame, so the dictionary is not changed
            // while this foreach runs.
            if (!config.isResident)
            {
                var panel = pair.Value;
                GameObject.Destroy(panel.gameObject);
            }
        }

        // fix easytouch issue on scene switching
        var et = EasyTouch.instance;
        // NGUI mode is disabled and its camera list emptied here; EasyTouchNGUISetup restores them
        // after the next load.
        et.enabledNGuiMode = false;
        et.nGUICameras.Clear();

        // unload atlas
        var atlasUnloaderMgr = Singleton<AtlasUnloaderManager>.Instance;
        // Unloads atlases and tk2d textures for the whole UI, not per panel.
        atlasUnloaderMgr.UnloadAll();
        atlasUnloaderMgr.UnloadTk2dTexture();
    }
    private void OnLevelLoaded()
    {
        // Re-enables the root hidden in OnLevelUnload before groups are activated beneath it.
        mainUIRoot.gameObject.SetActive(true);

        // Main and Battle scenes preload their UI asynchronously; local scenes such as Login
        // activate their groups at once.
        var sceneType = GetUISceneType(_curUiGroupType);
        if (sceneType == UISceneType.Main || sceneType == UISceneType.Battle)
        {
            // 异步加载所有ui
            StartCoroutine(LevelStartPreload());
        }
        else
        {
            ActiveUIGroup();
        }

        // Runs right after activation starts; it does not wait for the async preload to finish.
        EasyTouchNGUISetup();
    }

    /// <summary>
    /// Maps Login to Login; Battle, PVP3, WorldBoss and IchigoTrial to Battle; Main to Main;
    /// GlobalShared, BattleShared and Count to Max.
    /// </summary>
    public static UISceneType GetUISceneType(UIGroupType uiGroupType)
    {
        if (uiGroupType == UIGroupType.Login)
        {
            return UISceneType.Login;
        }
        else if (uiGroupType == UIGroupType.Battle || uiGroupType == UIGroupType.PVP3 || uiGroupType == UIGroupType.WorldBoss || uiGroupType == UIGroupType.IchigoTrial)
        {
            return UISceneType.Battle;
        }
        else if (uiGroupType == UIGroupType.Main)
        {
            return UISceneType.Main;
        }
        else
        {
            return UISceneType.Max;
        }
    }

    /// <summary>
    /// Holds level start paused until IsUIGroupLoaded. If a queued group or preload panel never
    /// finishes, the level stays paused.
    /// </summary>
    private System.Collections.IEnumerator LevelStartPreload()
    {
        var levelMgr = Singleton<LevelManager>.Instance;
        levelMgr.LevelStartPause();
        ActiveUIGroupAsync();
        // When every group already exists and the preload is done, the loop is skipped and resume
        // happens in the same frame.
        while (!IsUIGroupLoaded)
        {
            yield return null;
        }
        levelMgr.LevelStartResume();
    }

    /// <summary>
    /// Does nothing without an AtlasUnloaderList or when isUnload is false; with PanelType.None it
    /// unloads all atlases, otherwise only that panel's.
    /// </summary>
    private void ManageAtlas(PanelType panelType = PanelType.None, bool isUnload = false)
    {
        if (_atlasUnloaderList == null)
        {
            return;
        }

        if (isUnload)
        {
            if (panelType == PanelType.None)
            {
                _atlasUnloaderList.UnloadAll();
            }
            else
            {
                _atlasUnloaderList.Unload(panelType);
            }
        }
    }

    /// <summary>
    /// Clears EasyTouch's NGUI cameras and, on the main level only, registers Camera.main.
    /// </summary>
    private void EasyTouchNGUISetup()
    {
        var et = EasyTouch.instance;
        et.enabledNGuiMode = true;
        et.nGUICameras.Clear();

        var levelMgr = Singleton<LevelManager>.Instance;
        if (levelMgr.IsMainLevel)
        {
            EasyTouchAddNGUICamera(Camera.main);
        }
    }

    /// <summary>
    /// Adds the camera only if it carries a UICamera; otherwise it logs in debug builds and
    /// returns.
    /// </summary>
    private static void EasyTouchAddNGUICamera(Camera camera)
    {
        if (camera == null)
        {
            return;
        }

        var uiCamera = camera.GetComponent<UICamera>();
        if (uiCamera == null)
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning("Failed to find ui camera!");
            }
            
            return;
        }

        var eTouch = EasyTouch.instance;
        EasyTouch.NGUICamera mainCamera;
        mainCamera.camera = camera;
        // Only layers both drawn and handled by the UICamera are passed on, e.g. culling mask
        // 0b0110 and event mask 0b0011 give 0b0010.
        mainCamera.layerMask = camera.cullingMask & (int)uiCamera.eventReceiverMask;
        eTouch.nGUICameras.Add(mainCamera);
    }
    #endregion

    /*------------------------------------逻辑方法----------------------------------------*/

    #region 面板注册/访问/打开关闭
    // 注册面板
    public void RegisterPanel(PanelType type, OpenClosePanel panel)
    {
        // The first registration for a type wins; later ones are ignored with a debug warning.
        if (_panelDict.ContainsKey(type))
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning(string.Format("{0} already registered, ignored! panelType:{1}", type, panel.gameObject.name));
            }

            return;
        }

        _panelDict.Add(type, panel);
    }

    /// <summary>
    /// 回收时调用
    /// </summary>
    public void UnregisterPanel(PanelType type, OpenClosePanel panel)
    {
        // Removes the entry only if it is the same instance, so an older panel unregistering
        // cannot drop a newer one registered under the same type.
        OpenClosePanel openPanel = null;
        if (!_panelDict.TryGetValue(type, out openPanel))
        {
            return;
        }

        if (openPanel != panel)
        {
            return;
        }

        _panelDict.Remove(type);
    }

    /// <summary>
    /// 打开面板
    /// </summary>
    /// <param name="type">面板类型</param>
    /// <param name="noTween">是否直接打开面板,不需要过渡动画</param>
    /// <param name="param">传入面板的参数</param>
    /// <param name="prePanel">上一个打开的面板</param>
    public bool OpenPanel(PanelType type, bool noTween = false, object param = null, OpenClosePanel prePanel = null)
    {
        // Returns true if the panel was opened now or an open was scheduled; false only when no
        // instance exists even after a synchronous load.
        bool ret = false;

        var panel = FindPanel(type);
        if (panel != null)
        {
            OpenPanelImpl(panel, noTween, param, prePanel);
            ret = true;
        }
        else
        {
            // LoadPanel creates the prefab synchronously; the FindPanel after it succeeds only if
            // the new instance registered itself while being created.
            LoadPanel(type);
            panel = FindPanel(type);
            if (panel != null)
            {
                var asyncOpenTask = new AsyncOpenTask { panel = panel, noTween = noTween, param = param, prePanel = prePanel, timer = null };
                // The open is deferred by a 0.01 s unscaled timer instead of running at once; the
                // task is kept so ClosePanel can cancel it.
                asyncOpenTask.timer = TimerEventMgr.Instance.Add(0.01f, OpenPanelNextFrame, asyncOpenTask, TimeType.Unscaled);
                _asyncOpenTaskList.Add(asyncOpenTask);
                ret = true;
            }
            else
            {
                if (Global.DEBUG)
                {
                    Debug.LogWarning(type + " not registered");
                }
            }
        }

        return ret;
    }

    /// <summary>
    /// 打开面板(关闭上一个面板)
    /// </summary>
    /// <param name="type">面板类型</param>
    /// <param name="noTween">是否直接打开面板,不需要过渡动画</param>
    /// <param name="param">传入面板的参数</param>
    /// <param name="prePanel">上一个打开的面板</param>
    public bool OpenPanelClosePrePanel(PanelType type, bool noTween = false, object param = null, OpenClosePanel prePanel = null)
    {
        // Same as OpenPanel, but prePanel is closed first, and a missing panel is loaded through
        // GetPanel, which logs the failure itself.
        bool ret = false;

        if (prePanel != null)
        {
            // Closing goes through ClosePanel, so any pending deferred open of prePanel is
            // cancelled too.
            ClosePanel(prePanel.panelType);
        }

        var panel = FindPanel(type);
        if (panel != null)
        {
            OpenPanelImpl(panel, noTween, param, prePanel);
            ret = true;
        }
        else
        {
            panel = GetPanel(type);
            if (panel != null)
            {
                var asyncOpenTask = new AsyncOpenTask { panel = panel, noTween = noTween, param = param, prePanel = prePanel, timer = null };
                asyncOpenTask.timer = TimerEventMgr.Instance.Add(0.01f, OpenPanelNextFrame, asyncOpenTask, TimeType.Unscaled);
                _asyncOpenTaskList.Add(asyncOpenTask);
                ret = true;
            }
        }

        return ret;
    }

    /// <summary>
    /// Timer callback; the task drops itself from the pending list before opening so
    /// CancelAsyncOpenTask cannot find a spent timer.
    /// </summary>
    private void OpenPanelNextFrame(object param)
    {
        var openTask = (AsyncOpenTask)param;
        _asyncOpenTaskList.Remove(openTask);
        OpenPanelImpl(openTask.panel, openTask.noTween, openTask.param, openTask.prePanel);
    }

    private void OpenPanelImpl(OpenClosePanel panel, bool noTween = false, object param = null, OpenClosePanel prePanel = null)
    {
        panel.Open(noTween, param, prePanel);
    }

    /// <summary>
    /// Reopens the panel's PrePanel, passing that panel's own PrePanel, so repeated calls walk back
    /// along the chain; the given panel is not closed here.
    /// </summary>
    public bool OpenPrePanel(OpenClosePanel panel, bool noTween = false, object param = null)
    {
        OpenClosePanel prePanel = panel.PrePanel;
        if (prePanel == null)
        {
            return false;
        }
        OpenPanelImpl(prePanel, noTween, param, prePanel.PrePanel);
        return true;
    }

    /// <summary>
    /// 关闭面板
    /// </summary>
    /// <param name="type">关闭的Panel类型</param>
    /// <param name="noTween">是否直接关闭面板</param>
    public bool ClosePanel(PanelType type, bool noTween = false)
    {
        // Cancelled first so a panel closed before its deferred open fires does not open
        // afterwards.
        CancelAsyncOpenTask(type);

        bool ret = false;

        OpenClosePanel panel = null;
        // Closing never loads a panel; an unregistered type returns false.
        _panelDict.TryGetValue(type, out panel);
        if (panel != null)
        {
            panel.Close(noTween);
            ret = true;
        }
        else
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning(type + " not registered");
            }
        }

        return ret;
    }

    /// <summary>
    /// Cancels and removes the first pending task for the type only; the break also keeps the
    /// cached count valid after RemoveAt.
    /// </summary>
    private void CancelAsyncOpenTask(PanelType type)
    {
        int count = _asyncOpenTaskList.Count;
        if (count == 0)
        {
            return;
        }

        for (int i = 0; i < count; ++i)
        {
            var openTask = _asyncOpenTaskList[i];
            if (openTask.panel.PanelType == type)
            {
                openTask.timer.Cancel();
                _asyncOpenTaskList.RemoveAt(i);
                if (Global.LOG)
                {
                    Debug.Log("Cancel async open: " + type);
                }
                break;
            }
        }
    }

    /// <summary>
    /// 查找Panel
    /// </summary>
    /// <param name="type">对象类型</param>
    private OpenClosePanel FindPanel(PanelType type)
    {
        // Registry lookup only, with no loading; null when the type is not registered.
        OpenClosePanel ret = null;
        _panelDict.TryGetValue(type, out ret);

        return ret;
    }

    /// <summary>
    /// 获取面板脚本，如果没有加载过的主动加载
    /// </summary>
    public OpenClosePanel GetPanel(PanelType type)
    {
        // Falls back to a synchronous LoadPanel, so the result is null only if the type has no
        // config, creation failed, or the new instance did not register.
        var panel = FindPanel(type);
        if (panel == null)
        {
            LoadPanel(type);
            panel = FindPanel(type);
        }
        if (panel == null && Global.DEBUG)
        {
            Debug.LogWarning("Failed to get panel: " + type);
        }
        return panel;
    }

    /// <summary>
    /// 判断type的UI是否打开
    /// </summary>
    public bool IsPanelOpend(PanelType type)
    {
        // An unregistered type counts as not open.
        OpenClosePanel panelBase = null;
        _panelDict.TryGetValue(type, out panelBase);
        if (panelBase != null)
        {
            return panelBase.IsOpened;
        }

        return false;
    }

    #endregion

    #region 关闭所有panel
    /// <summary>
    /// 关闭所有窗口主接口
    /// </summary>
    public void CloseAllPanel(bool noTween = false)
    {
        // Iterates over a copy of the open list, since each Close may remove the panel from
        // _curOpenedPanelList during the loop.
        _tempOpenedPanelList.AddRange(_curOpenedPanelList);
        int count = _tempOpenedPanelList.Count;
        for (int i = 0; i < count; ++i)
        {
            _tempOpenedPanelList[i].Close(noTween);
        }
        _tempOpenedPanelList.Clear();
    }

    /// <summary>
    /// Same snapshot pattern, closing only panels whose PanelGroup matches.
    /// </summary>
    public void CloseAllPanel(PanelGroup panelGroup, bool noTween = false)
    {
        _tempOpenedPanelList.AddRange(_curOpenedPanelList);
        int count = _tempOpenedPanelList.Count;
        for (int i = 0; i < count; ++i)
        {
            var panel = _tempOpenedPanelList[i];
            if (panel.PanelGroup == panelGroup)
            {
                panel.Close(noTween);
            }
        }
        _tempOpenedPanelList.Clear();
    }

    /// <summary>
    /// 是否有窗口已经打开 
    /// </summary>
    public bool HasPanelOpened()
    {
        return _curOpenedPanelList.Count > 0;
    }

    // 获取当前所有已经打开的面板
    public List<OpenClosePanel> CurOpenedPanelList { get { return _curOpenedPanelList; } }

    #endregion

    #region 面板开始打开结束打开关闭完成回调
    // “打开面板”开始时调用
    public void OnPanelStartOpen(OpenClosePanel panel)
    {
        // Adds without duplicates, then recomputes the top panel with the new entry present.
        if (!_curOpenedPanelList.Contains(panel))
        {
            _curOpenedPanelList.Add(panel);
        }

        UpdateTopOpendedPanel(panel);

        if (OnPanelStartOpenEvent != null)
        {
            OnPanelStartOpenEvent(panel.panelType);
        }
    }

    // “打开面板”完成时调用
    public void OnPanelFinishOpen(OpenClosePanel panel)
    {
        if (OnPanelFinishOpenEvent != null)
        {
            OnPanelFinishOpenEvent(panel.panelType);
        }
    }

    // “关闭面板”开始时调用
    public void OnPanelStartClose(OpenClosePanel panel)
    {
        // The panel is removed before recomputing, so a closing panel can no longer be chosen as
        // top.
        if (_curOpenedPanelList.Contains(panel))
        {
            _curOpenedPanelList.Remove(panel);
        }

        UpdateTopOpendedPanel(panel);

        if (OnPanelStartCloseEvent != null)
        {
            OnPanelStartCloseEvent(panel.panelType);
        }
    }

    // “关闭面板”完成时调用
    public void OnPanelFinishClose(OpenClosePanel panel)
    {
        if (OnPanelFinishCloseEvent != null)
        {
            OnPanelFinishCloseEvent(panel.panelType);
        }
    }
    #endregion

    /// <summary>
    /// Skips work unless the changed panel is in the Main group, then picks the open Main panel
    /// whose UIPanel has the greatest depth. With depths 10, 30 and 30 the first 30 wins, since the
    /// test is strict; negative depths never beat the starting -1, leaving None.
    /// </summary>
    private void UpdateTopOpendedPanel(OpenClosePanel panel)
    {
        if (panel.PanelGroup != PanelGroup.Main)
        {
            return;
        }

        int maxDepth = -1;
        _topOpenedPanel = PanelType.None;

        int count = _curOpenedPanelList.Count;
        for (int i = 0; i < count; ++i)
        {
            var curPanel = _curOpenedPanelList[i];
            if (curPanel.PanelGroup != PanelGroup.Main)
            {
                continue;
            }

            var curUIPanel = curPanel.Panel; 
            if (curUIPanel == null)
            {
                continue;
            }

            if (curUIPanel.depth > maxDepth)
            {
                _topOpenedPanel = curPanel.PanelType;
                maxDepth = curUIPanel.depth;
            }
        }
    }

    public PanelType GetTopOpenedPanel()
    {
        return _topOpenedPanel;
    }

    public static LayerMask LayerMask
    {
        get
        {
            // Bitmask with the NGUI and UI layers set.
            return (1 << UnityEngine.LayerMask.NameToLayer("NGUI")) | (1 << UnityEngine.LayerMask.NameToLayer("UI"));
        }
    }

    /// <summary>
    /// Polls both async queues each tick; an item is removed once ResourceManager reports it
    /// finished, and the index only advances when nothing was removed.
    /// </summary>
    private void Tick()
    {
        var resMgr = Singleton<ResourceManager>.Instance;

        // uiGroup async load
        int i = 0;
        while (i < _uiGroupAsyncLoadList.Count)
        {
            var uiGroup = _uiGroupAsyncLoadList[i];
            int uiGroupIndex = (int)uiGroup;
            var uiGroupPrefab = PANEL_GROUP_PREFAB[uiGroupIndex];
            if (resMgr.IsInFinishedList(uiGroupPrefab))
            {
                // A group created in the meantime, e.g. by ActiveUIGroupImpl, is not created
                // twice.
                if (GetUIGroup(uiGroup) == null)
                {
                    CreateUIGroup(uiGroup, uiGroupPrefab);
                }

                _uiGroupAsyncLoadList.RemoveAt(i);
            }
            else
            {
                ++i;
            }
        }

        // panel async load
        int j = 0;
        while (j < _panleAsyncLoadList.Count)
        {
            var curPanelType = _panleAsyncLoadList[j];
            var config = GetPanlePrefabConfig(curPanelType);
            var curPanelPrefab = config.name;
            if (resMgr.IsInFinishedList(curPanelPrefab))
            {
                if (FindPanel(curPanelType) == null)
                {
                    // The panel is created under its config group; if that group root is not there
                    // yet, CreatePanel returns null and the type still counts as finished below.
                    var panel = CreatePanel(config.group, curPanelPrefab);
                    if (panel != null && config.isTop)
                    {
                        panel.layer = UnityEngine.LayerMask.NameToLayer(TOP_CAMERA_LAY);
                    }
                }

                // Counts down even when creation failed or the panel already existed, so the
                // preload gate cannot stall on those cases.
                UpdatePanelLoadingState(curPanelType);

                _panleAsyncLoadList.RemoveAt(j);
            }
            else
            {
                ++j;
            }
        }
    }

    // 更新panel预加载进度
    private void UpdatePanelLoadingState(PanelType panelType)
    {
        // A type listed in both lists only counts toward the preload count.
        if (mainPreloadPanelList.Contains(panelType))
        {
            _preloadPanelLoadingCount--;
            if (_preloadPanelLoadingCount == 0)
            {
                _isPreloadPanelLoaded = true;
            }
        }
        else if (mainOtherPanelList.Contains(panelType))
        {
            _otherPanelLoadingCount--;
            if (_otherPanelLoadingCount == 0)
            {
                _isOtherPanelLoaded = true;
            }
        }
    }

    #region UIGroup管理
    /// <summary>
    /// Queues the global shared group, then the current group, then for battle scenes the battle
    /// shared group.
    /// </summary>
    private void ActiveUIGroupAsync()
    {
        ActiveUIGroupAsyncImpl(UIGroupType.GlobalShared);
        ActiveUIGroupAsyncImpl(_curUiGroupType);
        var sceneType = GetUISceneType(_curUiGroupType);
        if (sceneType == UISceneType.Battle)
        {
            ActiveUIGroupAsyncImpl(UIGroupType.BattleShared);
        }
    }

    /// <summary>
    /// Creates the scene's resource config prefab once and re-activates it on later loads; shared
    /// groups map to Max and do nothing.
    /// </summary>
    private void ActiveUIResourceConfig(UIGroupType uiGroup)
    {
        var sceneType = GetUISceneType(uiGroup);
        if (sceneType == UISceneType.Main)
        {
            // FindWithTag only returns active objects, so an instance deactivated by OnLevelUnload
            // is not found here and gets reactivated below instead.
            if (GameObject.FindWithTag("MainResourceConfig"))
            {
                if (Global.DEBUG)
                {
                    Debug.LogWarning("Main resource config prefab already exist in the scene!");
                }
            }
            else
            {
                if (_mainResourceConfig == null)
                {
                    _mainResourceConfig = Singleton<ResourceManager>.Instance.CreateInstance<GameObject>(mainResourceConfig);
                }
                else
                {
                    _mainResourceConfig.SetActive(true);
                }
            }
        }
        else if (sceneType == UISceneType.Battle)
        {
            if (GameObject.FindWithTag("BattleResourceConfig"))
            {
                if (Global.DEBUG)
                {
                    Debug.LogWarning("Battle resource config already exist in the scene!");
                }
            }
            else
            {
                if (_battleResourceConfig == null)
                {
                    _battleResourceConfig = Singleton<ResourceManager>.Instance.CreateInstance<GameObject>(battleResourceConfig);
                }
                else
                {
                    _battleResourceConfig.SetActive(true);
                }
            }
        }
    }

    private void ActiveUIGroupAsyncImpl(UIGroupType uiGroup)
    {
        ActiveUIResourceConfig(uiGroup);

        var uiGroupRoot = GetUIGroup(uiGroup);
        if (uiGroupRoot != null)
        {
            ActiveUIGroup(uiGroupRoot, uiGroup);
        }
        else
        {
            LoadUIGroupAsync(uiGroup);
        }

        // Runs whether the group root existed or not; only the Main group has panels to preload.
        LoadUIGroupPanelAsync(uiGroup);
    }

    /// <summary>
    /// 激活uiGroup(包含场景共享ui和当前场景ui)
    /// </summary>
    private void ActiveUIGroup()
    {
        // Synchronous counterpart of ActiveUIGroupAsync with the same group order, used for scenes
        // such as Login.
        ActiveUIGroupImpl(UIGroupType.GlobalShared);
        ActiveUIGroupImpl(_curUiGroupType);
        var sceneType = GetUISceneType(_curUiGroupType);
        if (sceneType == UISceneType.Battle)
        {
            ActiveUIGroupImpl(UIGroupType.BattleShared);
        }
    }

    /// <summary>
    /// 激活uiGroup,用于加载本地场景
    /// </summary>
    private void ActiveUIGroupImpl(UIGroupType uiGroup)
    {
        ActiveUIResourceConfig(uiGroup);

        var uiGroupRoot = GetUIGroup(uiGroup);
        if (uiGroupRoot != null)
        {
            ActiveUIGroup(uiGroupRoot, uiGroup);
        }
        else
        {
            int uiGroupIndex = (int)uiGroup;
            var uiGroupPrefab = PANEL_GROUP_PREFAB[uiGroupIndex];
            // A group that is not built yet is instantiated at once here instead of queued.
            CreateUIGroup(uiGroup, uiGroupPrefab);
        }
    }

    private void ActiveUIGroup(Transform uiGroup, UIGroupType uiGroupType)
    {
        // Reactivates a root deactivated by OnLevelUnload.
        uiGroup.gameObject.SetActive(true);

        if (_atlasUnloaderList == null)
        {
            _atlasUnloaderList = uiGroup.GetComponent<AtlasUnloaderList>();
        }
    }

    private void DeactiveUIGroup(Transform uiGroup)
    {
        uiGroup.gameObject.SetActive(false);
    }

    /// <summary>
    /// 异步加载uiGroup
    /// </summary>
    void LoadUIGroupAsync(UIGroupType uiGroup)
    {
        // The group is queued for Tick only if ResourceManager started a load; otherwise this path
        // never creates it and IsUIGroupLoaded does not wait for it.
        int uiGroupIndex = (int)uiGroup;
        var uiGroupPrefab = PANEL_GROUP_PREFAB[uiGroupIndex];
        var resMgr = Singleton<ResourceManager>.Instance;
        bool isLoading = resMgr.LoadPrefabAsync<Transform>(uiGroupPrefab, ResourcePriority.High);
        if (isLoading)
        {
            _uiGroupAsyncLoadList.Add(uiGroup);
        }
    }

    private void LoadUIGroupPanelAsync(UIGroupType uiGroup)
    {
        // Only the Main group has panel lists to preload.
        if (uiGroup != UIGroupType.Main)
        {
            return;
        }

        if (!_isPreloadPanelLoaded)
        {
            // 预加载panel
            var length1 = mainPreloadPanelList.Count;
            for (int i = 0; i < length1; ++i)
            {
                var type = mainPreloadPanelList[i];
                if (LoadPanelAsync(type, ResourcePriority.High))
                {
                    _preloadPanelLoadingCount++;
                }
            }

            // If no preload was started, e.g. all panels already exist, the list counts as loaded
            // at once.
            _isPreloadPanelLoaded = _preloadPanelLoadingCount == 0;
        }

        if (!_isOtherPanelLoaded)
        {
            // 其他预加载panel
            var length2 = mainOtherPanelList.Count;
            for (int i = 0; i < length2; ++i)
            {
                var type = mainOtherPanelList[i];
                if (LoadPanelAsync(type, ResourcePriority.Low))
                {
                    _otherPanelLoadingCount++;
                }
            }

            _isOtherPanelLoaded = _otherPanelLoadingCount == 0;
        }
    }

    /// <summary>
    /// Returns true only when a load was actually queued for Tick, which is what callers count;
    /// false if the panel is registered, has no config, or the load did not start.
    /// </summary>
    public bool LoadPanelAsync(PanelType panelType, ResourcePriority priority = ResourcePriority.High)
    {
        if (FindPanel(panelType) != null)
        {
            return false;
        }

        var config = GetPanlePrefabConfig(panelType);
        var panelPrefab = config.name;
        if (panelPrefab == string.Empty)
        {
            return false;
        }

        var resMgr = Singleton<ResourceManager>.Instance;
        bool isLoading = resMgr.LoadPrefabAsync<Transform>(panelPrefab, priority);
        if (!isLoading)
        {
            return false;
        }

        _panleAsyncLoadList.Add(panelType);
        return true;
    }

    /// <summary>
    /// Synchronous creation; registration is left to the created panel, and isTop panels are moved
    /// to the top camera layer.
    /// </summary>
    public void LoadPanel(PanelType panelType)
    {
        if (FindPanel(panelType) != null)
        {
            return;
        }

        var config = GetPanlePrefabConfig(panelType);
        var panelPrefab = config.name;
        if (panelPrefab == string.Empty)
        {
            return;
        }

        var panel = CreatePanel(config.group, panelPrefab);
        if (panel != null && config.isTop)
        {
            panel.layer = UnityEngine.LayerMask.NameToLayer(TOP_CAMERA_LAY);
        }
    }
    #endregion

    #region 管理UI预设
    /// <summary>
    /// Warns in debug builds on a missing config; FindPanlePrefabConfig below is the silent variant
    /// used during unload.
    /// </summary>
    public PanelPrefabConfig GetPanlePrefabConfig(PanelType type)
    {
        PanelPrefabConfig ret;
        if (_panelPrefabConfigDict.TryGetValue(type, out ret))
        {
            return ret;
        }
        else
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning(string.Format("Failed to get panel {0} prefab.", type));
            }

            return _emptyPanelPrefabConfig;
        }
    }

    public PanelPrefabConfig FindPanlePrefabConfig(PanelType type)
    {
        PanelPrefabConfig ret;
        if (_panelPrefabConfigDict.TryGetValue(type, out ret))
        {
            return ret;
        }
        else
        {
            return _emptyPanelPrefabConfig;
        }
    }

    public Transform GetUIGroup(UIGroupType uiGroup)
    {
        // Null until the group is created; passing Count indexes past the array and throws.
        return _uiGroupList[(int)uiGroup];
    }

    void CreateUIGroup(UIGroupType uiGroup, string uiGroupPrefab)
    {
        // Attaches the new root under mainUIRoot, stores it in its slot, activates it, then raises
        // UIGroupLoadedEvent.
        var uiGroupRoot = Singleton<ResourceManager>.Instance.CreateInstance<Transform>(uiGroupPrefab);
        if (uiGroupRoot == null)
        {
            return;
        }

        NGUITools.AttachChild(mainUIRoot.gameObject, uiGroupRoot.gameObject);
        _uiGroupList[(int)uiGroup] = uiGroupRoot;
        ActiveUIGroup(uiGroupRoot, _curUiGroupType);

        if (UIGroupLoadedEvent != null)
        {
            UIGroupLoadedEvent(uiGroup);
        }
    }

    GameObject CreatePanel(UIGroupType uiGroup, string panelPrefab)
    {
        // Instantiates first, then parents it under its group root; null is returned if either
        // step fails.
        var panel = Singleton<ResourceManager>.Instance.CreateInstance<Transform>(panelPrefab);
        if (panel == null)
        {
            return null;
        }
        Transform uiRoot = null;
        uiRoot = GetUIGroup(uiGroup);
        if (uiRoot == null)
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning(string.Format("UI group {0} not load!", uiGroup));
            }

            return null;
        }

        NGUITools.AttachChild(uiRoot.gameObject, panel.gameObject);
        return panel.gameObject;
    }
    #endregion

    // 公告
    public void ShowPopNotice(string text)
    {
        // Forwards the text to subscribers; nothing happens if none are attached.
        if (OnNewPopNoticeEvent != null)
        {
            OnNewPopNoticeEvent(text);
        }
    }

    public void CancelDelayShowPop()
    {
        // Forwards the cancel request to subscribers; nothing happens if none are attached.
        if (CancelDelayShowPopEvent != null)
        {
            CancelDelayShowPopEvent();
        }
    }
}
