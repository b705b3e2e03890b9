/*
 * Runs the startup resource update and the later sub-package updates that are tied to player
 * level. Awake reads the saved DLL version and sets up the SDK and obscured-type keys. It then
 * builds the update config by filtering the download URLs, hooking GameInitializer and
 * ResourceUpdateManager events and filling AppConst, and starts a coroutine that waits for screen
 * resolution before updating the allowed folders. OnResourUpdateStateChanged branches on
 * _isInternalUpdate: a successful startup update writes DLL cfg files and then either restarts or
 * activates GameInitializer, while in-game updates started from level checks raise UI events in
 * forced or background mode. Level thresholds map to a prefix of SubpackagesDirectorys, and
 * _updateSuccessSub records which sub-packages are done.
 */
using UnityEngine;
using System.Text;
using GameUpdate;
using Newtonsoft.Json;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 游戏分包管理
/// </summary>
public class GameSubPackManager : Singleton<GameSubPackManager>, IAllResourceUpdate
{
    /// <summary>
    /// 本地资源类型内部结构
    /// </summary>
    public class InternalDllInfo
    {
        /// <summary>
        /// Trimmed text of the cfg file that GetInternalDllInfo read, which SaveCfgOnUpdateOk wrote
        /// from the resource file name of the DLL.
        /// </summary>
        public string path;  //文件路径
        public long size;    //字节大小
        public string crc;   //文件CRC值
        /// <summary>
        /// False only when parsing in the constructor throws; CheckNeedReStart treats such an entry
        /// as needing no restart.
        /// </summary>
        public bool isSuccess;
        /// <summary>
        /// Number after the last '_' in the path, or 1 when that piece is not an integer.
        /// </summary>
        public int version;

        /// <summary>
        /// 用字符串构建本地资源
        /// </summary>
        /// <param name="str">文件路径，末尾以'_'分隔的部分为版本号</param>
        public InternalDllInfo(string str)
        {
            try
            {
                path = str;
                path = path.Trim();
                // Example: a path ending "Assembly-CSharp.dll_3" gives a last piece of "3" and
                // version 3; a path with no '_' leaves the whole path as the last piece, which
                // fails to parse, so version falls back to 1.
                var pathSplit = path.Split('_');
                if (!int.TryParse(pathSplit[pathSplit.Length - 1],out version))
                {
                    version = 1;
                }
                Debug.LogFormat("InternalDllInfo,Path:{0},version:{1}", path, version);
                isSuccess = true;
                // Only the main game assembly's entry is published as Global.mono_load_dll_path
                // and reported through HttpLogMgr.
                if (path.Contains("Assembly-CSharp.dll"))
                {
                    Global.mono_load_dll_path = path;
                    string str1 = string.Format("mono_load_path:{0} size:{1} crc:{2}", path, size, crc);
                    HttpLogMgr.SendLog(2, str1);
                }
            }
            catch (System.Exception e)
            {
                // Exceptions are caught here and only clear isSuccess, so GetInternalDllInfo still
                // returns an object for a broken file.
                Debug.LogErrorFormat("InternalDllInfo read failed!,error:{0}", e.ToString());
                isSuccess = false;
            }
        }
    }

    /// <summary>
    /// Fixed key for ObscuredString, while ObscuredInt and ObscuredFloat get a random key on each
    /// launch in InitOtherConfig.
    /// </summary>
    private const string CRYPTO_KEY = "35618";
    /// <summary>
    /// The inspector value is overridden: InitOtherConfig sets this to false before
    /// InitUpdateConfig and StartGameUpdate read it.
    /// </summary>
    public bool disableUpdate = true;
    public bool isAutoGame = false;
    public int AppVersion = -1;
    public string gameVersionURL;
    public string country;
    /// <summary>
    /// Candidate resource URLs; InitUpdateConfig keeps only those that start with https, or all of
    /// them if none do.
    /// </summary>
    public string[] downloadURL;
    public string[] downloadUrlIOS;
    /// <summary>
    /// Filtered URL list served through DownloadURL; it stays empty until InitUpdateConfig runs.
    /// </summary>
    private string[] _androidUrl = new string[0];
    /// <summary>
    /// Round-robin cursor for GetNextDownloadURL, pointing at the URL that will be returned next.
    /// </summary>
    private int _curDownloadUrlId = 0;
    private LhslGameUpdateConfig _config;

    /// <summary>
    /// Filled by OnSubSuccess without duplicates, then compared against a prefix of
    /// SubpackagesDirectorys to decide whether play may go on.
    /// </summary>
    private List<string> _updateSuccessSub = new List<string>();                //已经更新成功的分包
    /// <summary>
    /// Set once the updating panel prefab has been instantiated, so LoadUpdatePanelAsync does not
    /// load it a second time.
    /// </summary>
    private bool _isUpdatingPanelLoaded = false;
    /// <summary>
    /// Written through the IsForceUpdate setter, which also opens the update panel when the value
    /// is true.
    /// </summary>
    private bool _isForceUpdate = false;

    /// <summary>
    /// Set when the server's reward init reports state 0, and cleared when a claim reply comes back
    /// with result 0 or 1.
    /// </summary>
    private bool _hasReward = false;
    private List<ItemInfo> _rewardList = new List<ItemInfo>();

    /// <summary>
    /// 开始更新事件
    /// 暂时不区分强制还是非强制
    /// param forceUpdate 是否是强制更新
    /// </summary>
    public event Callback<bool> OnStartUpdateEvent;
    /// <summary>
    /// 领取资源更新奖励状态发生变化
    /// </summary>
    public event Callback OnRewardStateEvent;
    /// <summary>
    /// 奖励已领取
    /// </summary>
    public event Callback OnReceiveRewardEvent;
    /// <summary>
    /// 资源更新完成事件
    /// </summary>
    public event Callback OnRewardNoticeEvent;
    /// <summary>
    /// 是否继续游戏改变事件
    /// param isContinueGame 是否正在通关游戏
    /// </summary>
    public event Callback<bool> OnContinueGameEvent;

    /// <summary>
    /// Repeating two-second unscaled timer that polls CheckUpdateResult after a network failure; an
    /// existing timer is cancelled before a new one is stored, so one poller runs at a time.
    /// </summary>
    private TimerEvent _timer;

    /// <summary>
    /// True when every sub-package up to the player's threshold index has finished; it starts true
    /// so play is allowed before any check runs.
    /// </summary>
    private bool _continueGame = true;

    /// <summary>
    /// False during the startup update and true once StartInternalUpdate runs; it picks the branch
    /// OnResourUpdateStateChanged takes.
    /// </summary>
    private bool _isInternalUpdate = false;

    /// <summary>
    /// Records that the MainPlayer events were hooked in OnGameInit, so OnDestroy knows to unhook
    /// them.
    /// </summary>
    private bool _isRegisterGameEvent = false;

    /// <summary>
    /// Version parsed from the saved Assembly-CSharp.dll cfg at Awake, or 1 when no cfg exists;
    /// CheckNeedReStartEx compares it with the freshly updated file name.
    /// </summary>
    private int _curDllVersion = 0;

    /// <summary>
    /// Maps each updating-panel bundle name to its external file path, or to an empty string when
    /// the file is not external; it is serialized to Cache/UpdateAB.
    /// </summary>
    private Dictionary<string, string> _updatingUIDic = new Dictionary<string, string>();

    [HideInInspector]
    public string uiPrefabPath = "Prefabs/UI/GameUpdate/";
    public string updatePanelAB = "assets.resources.prefabs.ui.gameupdate";
    public string updatingPanelPrefab = "UI Root Updating";
    /// <summary>
    /// Player level thresholds from ResourceUpdateSetting entry 1, filled at GameStart or on first
    /// use; GetSubMaxIndex stops at the first threshold above the level, so their order decides the
    /// result.
    /// </summary>
    private List<int> _subLevelConfigs;

    /// <summary>
    /// 更新更新界面的依赖 
    /// </summary>
    private readonly string[] updatePanelABDependcy = new string[] {
        "assets.resources.prefabs.ui.gameupdate",
        "assets.ui.atlas.updating.updatingbackui",
        "assets.ui.fonts",
        "shader",
        "assets.ui.atlas.login.loginui"};

    /// <summary>
    /// Order matters: the DLL version is read before an update can rewrite the cfg, InitOtherConfig
    /// clears disableUpdate before the next two calls test it, and InitUpdateConfig builds the
    /// _config that UpdateGame hands on.
    /// </summary>
    protected override void Awake()
    {
        ReadCurDllVersion();
        InitOtherConfig();
        InitUpdateConfig();
        StartGameUpdate();
        base.Awake();
    }

    /// <summary>
    /// A missing cfg gives version 1, the same default InternalDllInfo uses for a suffix it cannot
    /// parse, so a first launch compares against 1.
    /// </summary>
    private void ReadCurDllVersion()
    {
        var dllInfo = GetInternalDllInfo("Assembly-CSharp.dll");
        if (dllInfo == null)
        {
            _curDllVersion = 1;
            if (Global.DEBUG)
            {
                Debug.LogWarningFormat("curDll Version {0}", _curDllVersion);
            }
            return;
        }
        _curDllVersion = dllInfo.version;
        if (Global.DEBUG)
        {
            Debug.LogWarningFormat("curDll Version {0}", _curDllVersion);
        }
    }

    /// <summary>
    /// Unhooks the GameInitializer, LoginManager, MainPlayer and ResourceUpdateManager handlers
    /// added during setup; the login and player handlers are unhooked only when their flags show
    /// they were added.
    /// </summary>
    protected override void OnDestroy()
    {
        var gameInitializer = Singleton<GameInitializer>.Instance;
        if (gameInitializer != null)
        {
            gameInitializer.GameLoadedEvent -= OnGameLoaded;
            gameInitializer.GameInitEvent -= OnGameInit;
        }

        if (_isRegistLoginState && Singleton<LoginManager>.Instance != null)
        {
            Singleton<LoginManager>.Instance.OnLoginStateChangedEvent -= OnLoginStateChanged;
            _isRegistLoginState = false;
        }

        if (_isRegisterGameEvent)
        {
            var gm = GameManager.Instance;
            if (gm != null)
            {
                gm.MainPlayer.OnPlayerAttributeChangedEvent -= OnPlayerAttributeChanged;
                gm.MainPlayer.OnPlayerInfoReceivedEvent -= OnPlayerInfoReceived;
            }

            _isRegisterGameEvent = false;
        }

        var resourceUpdateManager = ResourceUpdateManager.Instance;
        if (resourceUpdateManager != null)
        {
            resourceUpdateManager.OnResourUpdateStateChangedEvent -= OnResourUpdateStateChanged;
            resourceUpdateManager.OnSubSuccessEvent -= OnSubSuccess;
        }
        base.OnDestroy();
    }

    /// <summary>
    /// 返回下载链接
    /// </summary>
    public string[] DownloadURL
    {
        // With no URLs configured this returns a one-element array holding an empty string, so the
        // length is at least 1 and GetNextDownloadURL can always index it.
        get
        {
            var urls = _androidUrl;
            if (urls.Length == 0)
            {
                urls = new string[] { string.Empty };
            }
            return urls;
        }
    }

    /// <summary>
    /// 是否继续游戏
    /// </summary>
    public bool ContinueGame
    {
        get
        {
            return _continueGame;
        }
    }

    /// <summary>
    /// 整包更新成功标志
    /// </summary>
    public bool AllResourceUpdateSuccessed
    {
        // Reads the shared AppConst flag that OnResourUpdateStateChanged sets after any successful
        // finish.
        get
        {
            return AppConst.allResourceUpdateSuccessed;
        }
    }

    /// <summary>
    /// 是否有奖励
    /// </summary>
    public bool HasReward
    {
        get
        {
            return _hasReward;
        }
    }

    /// <summary>
    /// 奖励列表
    /// </summary>
    public List<ItemInfo> RewardList
    {
        get
        {
            return _rewardList;
        }
    }

    /// <summary>
    /// 是否是强制更新
    /// </summary>
    public bool IsForceUpdate
    {
        get
        {
            return _isForceUpdate;
        }
        // Setting true opens ResourceUpdatePanel if it is not already open; setting false only
        // stores the flag and leaves an open panel alone.
        private set
        {
            _isForceUpdate = value;
            if (_isForceUpdate)
            {
                Debug.Log("OpenPanel PanelType.ResourceUpdatePanel");
                if (!Singleton<UIManager>.Instance.IsPanelOpend(PanelType.ResourceUpdatePanel))
                {
                    Singleton<UIManager>.Instance.OpenPanel(PanelType.ResourceUpdatePanel);
                }
            }
        }
    }

    /// <summary>
    /// 返回下一个下载链接
    /// </summary>
    public string GetNextDownloadURL()
    {
        // Example with two URLs: successive calls return index 0, then 1, then the cursor at 2
        // wraps back to 0. The wrap check runs before the read, so a cursor left past the end of a
        // shorter list also resets.
        var urls = DownloadURL;
        if (_curDownloadUrlId >= urls.Length)
        {
            _curDownloadUrlId = 0;
        }
        string url = urls[_curDownloadUrlId];
        _curDownloadUrlId++;
        return url;
    }

    /// <summary>
    /// 初始化一些SDK配置
    /// </summary>
    private void InitOtherConfig()
    {
        disableUpdate = false;
        //读取本地配置文件
        DebugMode dbMode = JsonUtility.Load<DebugMode>("Cache/DebugMode");
        // Only the presence of Cache/DebugMode matters here; none of its fields are read.
        if (dbMode != null)
        {
            DebugMode.EnableDebug();
        }
        Global.AUTO_GAME = isAutoGame;
        Global.isEnableAtlasUnloader = true;

        PlatformUtil.InitSDK();
        // Seeds Unity's generator from the clock ticks, truncated to int, so the obscured-type key
        // differs between launches.
        UnityEngine.Random.InitState((int)System.DateTime.Now.Ticks);
        // The int overload of Range excludes its upper bound, so the key falls in -999999 to
        // 999998.
        int randomKey = UnityEngine.Random.Range(-999999, 999999);
        ObscuredFloat.SetNewCryptoKey(randomKey);
        ObscuredInt.SetNewCryptoKey(randomKey);
        ObscuredString.SetNewCryptoKey(CRYPTO_KEY);
    }

    /// <summary>
    /// 初始化更新配置，准备分包相关数据
    /// </summary>
    private void InitUpdateConfig()
    {
        if (disableUpdate)
        {
            if (Global.DEBUG)
            {
                UnityEngine.Debug.LogWarning("Game update is disabled.");
            }
            return;
        }

        // An entry that starts with https matches and is kept, while one starting with http gives
        // an empty match and is dropped; when every entry is dropped the unfiltered array is used.
        var pattern = "^https.*";
        Regex r = new Regex(pattern);

        var list = new List<string>();
        for (int i = 0; i < downloadURL.Length; i++)
        {
            var input = downloadURL[i];
            var match = r.Match(input);
            // A failed Match turns into an empty string, which is how non-matching entries are
            // detected.
            if (!string.IsNullOrEmpty(match.ToString()))
            {
                list.Add(input);
            }
        }

        _androidUrl = list.Count > 0 ? list.ToArray() : downloadURL;

        #region 检查更新
        //游戏加载成功时做检查更新操作
        var gameInitializer = Singleton<GameInitializer>.Instance;
        {
            // The startup update is not internal, and GameInitializer is deactivated so the game
            // does not initialise until StartGame reactivates it.
            _isInternalUpdate = false;
            gameInitializer.GameLoadedEvent += OnGameLoaded;
            gameInitializer.GameInitEvent += OnGameInit;
            gameInitializer.gameObject.SetActive(false);
            // These two handlers receive both the startup and the in-game update results.
            ResourceUpdateManager.Instance.OnResourUpdateStateChangedEvent += OnResourUpdateStateChanged;
            ResourceUpdateManager.Instance.OnSubSuccessEvent += OnSubSuccess;
        }
        AppConst.IsDisableUpdate = disableUpdate;
        AppConst.Channel = PlatformUtil.GetChannelLabel();
        AppConst.Country = country;
        AppConst.ResourceUrl = DownloadURL;
        AppConst.GameVersionUrl = gameVersionURL;
        var chanelVersion = PlatformUtil.GetChanelVersion(AppConst.Channel);
        // A channel entry with a positive version overrides the inspector AppVersion and sets
        // isMini, which GetUpdateWhiteFolder uses to limit the startup download.
        if (chanelVersion != null && chanelVersion.version > 0)
        {
            AppConst.LocalAppVersion = chanelVersion.version;
            AppConst.isMini = chanelVersion.isMini;
            Debug.LogFormat("chanelVersion chanel:{0} version:{1} ismini:{2}", chanelVersion.chanel, chanelVersion.version, chanelVersion.isMini);
        }
        else
        {
            AppConst.LocalAppVersion = AppVersion;
            AppConst.isMini = false;
        }

        // Created last; UpdateGame passes it on, and GetUpdateWhiteFolder and the sub-package
        // checks index its SubpackagesDirectorys.
        _config = new LhslGameUpdateConfig();
        _config.InitConfig();
        _config.CreateAllPackageFolder();
        #endregion
    }

    /// <summary>
    /// 游戏启动时检查更新
    /// </summary>
    public void StartGameUpdate()
    {
        if (disableUpdate)
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning("Game update is disabled.");
            }
            return;
        }
        StartCoroutine(UpdateGame());
    }

    /// <summary>
    /// Starts loading the updating panel, then yields each frame until InitScreenResolution reports
    /// success (no wait if it has no instance), and only then starts the update with the allowed
    /// folders.
    /// </summary>
    private System.Collections.IEnumerator UpdateGame()
    {
        GameUpdate.GameUpdateManager.Instance.Init(_config);
        LoadUpdatePanelAsync();
        var resInit = InitScreenResolution.Instance;
        if (resInit != null)
        {
            while (!resInit.IsSuccess)
            {
                yield return null;
            }
        }
        GameUpdate.GameUpdateManager.Instance.StartGameUpdate(GetUpdateWhiteFolder());
    }

    /// <summary>
    /// Full packages update every folder. Mini packages update folders 0 to maxIndex for the
    /// highest level in the local log cache. Example: cached thresholds [1, 10, 30] and max level
    /// 12 give maxIndex 1, so the first two folders are returned; with no cached thresholds
    /// maxIndex is 0 and only the first folder updates.
    /// </summary>
    private string[] GetUpdateWhiteFolder()
    {
        if (!AppConst.isMini)
        {
            return LhslGameUpdateConfig.AllPackage;
        }

        var currentMaxLevel = Singleton<GameLogCacheManager>.Instance.GetPlayerMaxLevel();
        var subLevel = LoadSubPackLevelConfig();
        if (subLevel == null)
        {
            subLevel = new List<int>();
        }
        var maxIndex = GetSubMaxIndex(currentMaxLevel, subLevel);
        var list = new string[maxIndex+1];
        for (int i = 0; i <= maxIndex; i++)
        {
            list[i] = _config.SubpackagesDirectorys[i];
        }
        return list;
    }

    /// <summary>
    /// 响应资源更新状态改变事件
    /// </summary>
    /// <param name="state"></param>
    private void OnResourUpdateStateChanged(ResourceUpdateState state)
    {
        var resourceUpdateManager = ResourceUpdateManager.Instance;
        bool isAll = true;
        // Any successful finish, startup or in-game, records whether all packages were covered: a
        // white list shorter than AllPackage means only part was updated, and a null white list
        // counts as all.
        if (state == ResourceUpdateState.Finished && resourceUpdateManager.UpdateResult == ResourceUpdateResult.Success)
        {
            var folders = resourceUpdateManager.WhiteDirectories;
            if (folders != null && folders.Length != LhslGameUpdateConfig.AllPackage.Length)
            {
                Debug.LogFormat("whiteDirectories:{0}", folders.Length);
                isAll = false;
            }
            Debug.LogFormat("allResourceUpdateSuccessed:{0}", isAll);
            AppConst.allResourceUpdateSuccessed = isAll;
        }

        bool isForceUpdate = IsForceUpdate;
        // Internal updates come from CheckUpdate, CheckPlayerLevel or the public update methods;
        // the else branch handles the startup update.
        if (_isInternalUpdate)
        {
            if (state == ResourceUpdateState.Updating)
            {
                // Listeners are told only when at least one file needs downloading.
                if (resourceUpdateManager.NeedUpdateCount > 0)
                {
                    if (isForceUpdate)
                    {
                        Singleton<UIManager>.Instance.OpenPanel(PanelType.ResourceUpdatePanel);
                    }

                    if (OnStartUpdateEvent != null)
                    {
                        OnStartUpdateEvent(isForceUpdate);
                    }
                }
            }
            else if (state == ResourceUpdateState.Finished)
            {
                var updateResult = resourceUpdateManager.UpdateResult;
    
                // On failure listeners are notified again, and a network failure starts the
                // polling timer unless the update panel is already showing.
                if (updateResult != ResourceUpdateResult.Success)
                {
                    if (OnStartUpdateEvent != null)
                    {
                        OnStartUpdateEvent(isForceUpdate);
                    }
                    if (updateResult == ResourceUpdateResult.NetworkOnlyReachableViaWWAN
                        || updateResult == ResourceUpdateResult.NetworkNotReachable)
                    {
                        if (!Singleton<UIManager>.Instance.IsPanelOpend(PanelType.ResourceUpdatePanel))
                        {
                            // The previous timer is cancelled before a new one is added, so two
                            // pollers never run at once.
                            if (_timer != null)
                            {
                                _timer.Cancel();
                                _timer = null;
                                _timer = TimerEventMgr.Instance.Add(2f, CheckUpdateResult, 0, 2f, TimeType.Unscaled);
                            }
                            else
                            {
                                _timer = TimerEventMgr.Instance.Add(2f, CheckUpdateResult, 0, 2f, TimeType.Unscaled);
                            }
                        }
                    }
                }
                else
                {
                    if (_timer != null)
                    {
                        _timer.Cancel();
                        _timer = null;
                    }
                    if (OnRewardNoticeEvent != null)
                    {
                        OnRewardNoticeEvent();
                    }
                    // The restart prompt appears only when at least one file was needed and every
                    // needed file succeeded; a finish with nothing to download just raises the
                    // notice event.
                    if (resourceUpdateManager.NeedUpdateCount == resourceUpdateManager.UpdateSuccessCount
                        && resourceUpdateManager.UpdateSuccessCount > 0)
                    {
                        Singleton<AlertMgr>.Instance.OpenYesPanel("更新完成请重启游戏", ExitGame, null);
                    }
                }
            }
        }
        else
        {
            if (state == ResourceUpdateState.Finished)
            {
                var result = resourceUpdateManager.UpdateResult;
                if (result == ResourceUpdateResult.Success)
                {
                    // On startup success the updating-UI paths and the DLL cfg files are saved
                    // before deciding whether the new main assembly needs a restart.
                    SaveUpdatingUI();
                    var gm = GameUpdateManager.Instance;
                    SaveCfgOnUpdateOk("Assembly-CSharp.dll");
                    SaveCfgOnUpdateOk("Assembly-CSharp-firstpass.dll");
                    SaveCfgOnUpdateOk("Assembly-UnityScript.dll");
                    // Restarts when the downloaded main assembly's version suffix differs from the
                    // one read at Awake.
                    if (CheckNeedReStartEx("Assembly-CSharp.dll"))
                    {
                        gm.ResetartGame();
                    }
                    else if (!IsCfgLDExist("Assembly-CSharp.dll"))
                    {
                        string path = Application.persistentDataPath;
                        string str = string.Format("CfgLDnotFound:{0}", path);
                        HttpLogMgr.SendLog(2, str);
                        gm.OnCfgLDNotFund();
                        StartGame();
                    }
                    else
                    {
                        StartGame();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Callback of the restart prompt; the answer is ignored and the app restarts.
    /// </summary>
    private void ExitGame(bool yesOrNo)
    {
        RestartUtil.Restart();
    }
    
    /// <summary>
    /// 分包资源更新成功
    /// </summary>
    /// <param name="subName"></param>
    /// <param name="isDownload"></param>
    private void OnSubSuccess(string subName, bool isDownload)
    {
        // Each name is recorded once, whatever isDownload says, so the list stays free of
        // duplicates.
        if (!_updateSuccessSub.Contains(subName))
        {
            _updateSuccessSub.Add(subName);
        }

        if (_isInternalUpdate)
        {
            // During internal updates this recomputes whether every sub-package up to the current
            // threshold index is done and broadcasts the result. Unlike CheckPlayerLevel it scans
            // without breaking early and never starts a forced update.
            var level = Singleton<GameManager>.Instance.MainPlayer.PlayerInfo.PlayerLevel;
            var maxConfigIndex = GetSubMaxIndex(level, GetSubLevelConfigs());
            bool flag = true;
            for (int i = 0; i <= maxConfigIndex; i++)
            {
                var str = _config.SubpackagesDirectorys[i];
                if (!_updateSuccessSub.Contains(str))
                {
                    flag = false;
                }
            }
            if (GameUpdateConfig.LOG)
            {
                Debug.Log("OnSubSuccess: _continueGame " + _continueGame+" subName "+subName+" playerLevel "+level);
            }
            _continueGame = flag;
            if (OnContinueGameEvent != null)
            {
                OnContinueGameEvent(_continueGame);
            }
        }
    }

    /// <summary>
    /// 开始游戏
    /// </summary>
    public static void StartGame()
    {
        // 卸载ResourceUpdateManager
        ResourceUpdateManager.Instance.UnloadAssetBundle();

        // Reactivating GameInitializer, which InitUpdateConfig deactivated, lets game
        // initialisation go on; the update manager's bundles are unloaded first and a memory
        // collection follows.
        GameInitializer gameInitializer = GameInitializer.Instance;
        gameInitializer.gameObject.SetActive(true);

        // 内存清理
        MemoryManager.GCCollect();
    }

    /// <summary>
    /// 缓存更新界面上的图片。。
    /// </summary>
    private void SaveUpdatingUI()
    {
        // Each dependency of the updating panel is resolved to its file name, keeping the path
        // only for external files. The dictionary is cleared first because Add throws on a
        // duplicate key if this runs twice.
        var resourceManager = ResourceManagerImpl.Instance;
        _updatingUIDic.Clear();
        for (int i = 0; i < updatePanelABDependcy.Length; i++)
        {
            var resName = updatePanelABDependcy[i];
            var resFile = resourceManager.GetResourceFileName(resName);
            bool isExternal = FileUtil.IsExternalPath(resFile);
            string path = isExternal ? resFile : string.Empty;
            _updatingUIDic.Add(resName, path);
        }

        string str = JsonConvert.SerializeObject(_updatingUIDic);
        ResourceManager.SaveTextFile("Cache/UpdateAB", str, ".txt");
    }

    private bool IsCfgLDExist(string dllName)
    {
        // The cfg path is persistentDataPath/<dllName>.cfg, the same path that SaveCfgOnUpdateOk
        // and GetInternalDllInfo build.
        string loadPath = string.Format("{0}"+ "/{1}.cfg", Application.persistentDataPath, dllName);
        Debug.LogFormat("GetInternalDllInfo,LoadPath:{0}",loadPath);
        if (File.Exists(loadPath))
        {
            return true;
        }
        return false;
    }

    private void SaveCfgOnUpdateOk(string dllName)
    {
        // The resource file name is trimmed and given a trailing NUL character before it is
        // written out as ASCII bytes.
        var path = Singleton<ResourceManagerImpl>.Instance.GetResourceFileName(dllName).Trim() + '\0';
        string loadPath = string.Format("{0}"+ "/{1}.cfg", Application.persistentDataPath, dllName);

        var resFile = Singleton<ResourceManagerImpl>.Instance.GetResourceFileInfo(dllName);
        // The cfg is written only when the resource manager has file info for this DLL; otherwise
        // only the log line runs and any earlier cfg stays as it was.
        if (resFile != null && !string.IsNullOrEmpty(path))
        {
            string sstr = string.Format("Assembly-CSharp! path:{0}", path);
            HttpLogMgr.SendLog(2, sstr);
            Debug.Log(sstr);
            File.WriteAllBytes(loadPath, Encoding.ASCII.GetBytes(path));
        }
        Debug.LogFormat("SaveCfgOnUpdateOk,DllName:{0},Path:{1},SavePath:{2}", dllName, path, loadPath);
    }

    /// <summary>
    /// Returns null when no cfg exists; otherwise it wraps the file text, which InternalDllInfo
    /// trims and parses.
    /// </summary>
    private InternalDllInfo GetInternalDllInfo(string dllName)
    {
        string loadPath = string.Format("{0}"+ "/{1}.cfg", Application.persistentDataPath, dllName);
        Debug.LogFormat("GetInternalDllInfo,LoadPath:{0}",loadPath);
        if (IsCfgLDExist(dllName))
        {
            Debug.Log("GetInternalDllInfo file is exists");
            return new InternalDllInfo(File.ReadAllText(loadPath, Encoding.ASCII));
        }
        Debug.Log("GetInternalDllInfo file is not exists");
        return null;
    }

    /// <summary>
    /// Compares the version suffix of the current resource file name with _curDllVersion. Example:
    /// a name ending "_4" with _curDllVersion 3 returns true, and a name whose last '_' piece is
    /// not a number returns false.
    /// </summary>
    private bool CheckNeedReStartEx(string dllname)
    {
        var path = ResourceManagerImpl.Instance.GetResourceFileName(dllname);
        var paths = path.Split('_');
        int version = 1;
        if (Global.DEBUG)
        {
            Debug.LogFormat("dll {0}  path {1}  ", dllname, path);
        }
        if (paths.Length > 0)
        {
            if (!int.TryParse(paths[paths.Length - 1], out version))
            {
                if (Global.DEBUG)
                {
                    Debug.LogWarningFormat("parse dll version err! {0}", paths[paths.Length - 1]);
                }
                return false;
            }
            if (Global.DEBUG)
            {
                Debug.LogWarningFormat("cur dll version {0} , now dll version {1}", _curDllVersion, version);
            }
            return _curDllVersion != version;
        }
        if (Global.DEBUG)
        {
            Debug.LogWarning("curLoadDLL path not exits!");
        }
        return false;
    }

    /// <summary>
    /// Decides from the stored cfg: no restart when it is missing or failed to parse, when the
    /// stored path equals the current file name and is not the literal "fail", or when stored size
    /// and CRC match the resource info; any other mismatch returns true.
    /// </summary>
    private bool CheckNeedReStart(string dllname)
    {
        var dllInfo = GetInternalDllInfo(dllname);
        if (dllInfo == null || !dllInfo.isSuccess)
        {
            Debug.LogFormat("DllInfoIsNull,DllName:{0}", dllname);
            return false;
        }
        Debug.LogFormat("dllInfo path:{0} size:{1} crc:{2}", dllInfo.path, dllInfo.size, dllInfo.crc);
        string path = Singleton<ResourceManagerImpl>.Instance.GetResourceFileName(dllname);
        var resFile = Singleton<ResourceManagerImpl>.Instance.GetResourceFileInfo(dllname);
        // No resource info or an empty file name means no restart.
        if (resFile != null && string.Empty != path)
        {
            Debug.LogFormat("Path:{0},dllPath:{1}", path, dllInfo.path);
            if (path == dllInfo.path && !dllInfo.path.Equals("fail"))
            {
                Debug.LogFormat("Path is Equal!");
                return false;
            }
            else
            {
                if (dllInfo.size == resFile.Size && dllInfo.crc == resFile.CRC)
                {
                    Debug.LogFormat("Size && CRC is Equal!");
                    return false;
                }
                else
                {
                    Debug.LogFormat("resInfo path:{0} size:{1} crc:{2}",path, resFile.Size, resFile.CRC);
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// The prefab is loaded from its bundle together with updatePanelABDependcy, and
    /// OnLoadUpdatePanel instantiates it.
    /// </summary>
    private void LoadUpdatePanelAsync()
    {
        if (_isUpdatingPanelLoaded == true)
        {
            return;
        }

        var resourceUpdateManager = ResourceUpdateManager.Instance;
        resourceUpdateManager.LoadPrefabAsync<Transform>(updatePanelAB , updatingPanelPrefab, updatePanelABDependcy, OnLoadUpdatePanel);
    }

    /// <summary>
    /// A null or non-GameObject asset, or a failed instantiation, leaves _isUpdatingPanelLoaded
    /// false so a later call can try again.
    /// </summary>
    private void OnLoadUpdatePanel(Object prefab, object param = null)
    {
        GameObject go = prefab as GameObject;
        if (go != null)
        {
            go = ResourceManager.CreateInstance<GameObject>(go);
        }
        if (go == null)
        {
            return;
        }

        var trans = go.GetComponent<Transform>();
        trans.gameObject.SetActive(true);
        _isUpdatingPanelLoaded = true;
    }

    /// <summary>
    /// 读取分包等级配置文件
    /// </summary>
    /// <returns></returns>
    private List<int> LoadSubPackLevelConfig()
    {
        if (GameUpdateConfig.LOG)
        {
            Debug.Log("LoadSubPackLevelConfig");
        }
        var levelList = JsonUtility.Load<List<int>>("Cache/SubLevelCache");
        if (levelList == null && GameUpdateConfig.LOG)
        {
            Debug.Log("SUB_LEVEL_CACHE is null");
        }
        return levelList;
    }

    /// <summary>
    /// Copies the PlayerLevel array of ResourceUpdateSetting entry 1 into Cache/SubLevelCache, so
    /// the next launch can size its mini-package download.
    /// </summary>
    private void SaveSubPackLevelConfig()
    {
        Debug.Log("Save SaveSubPackLevelConfig");
        var resSetting = Singleton<ConfigManager>.Instance.ResourceUpdateSetting.GetConfigById(1);
        var list = new List<int>();
        for (int i = 0; i < resSetting.PlayerLevel.Length; i++)
        {
            list.Add(resSetting.PlayerLevel[i]);
        }
        JsonUtility.Save("Cache/SubLevelCache", list);
    }

    /// <summary>
    /// Returns the last index whose threshold does not exceed the level and stops at the first
    /// larger one. Example: thresholds [1, 10, 30] and level 10 give 1; level 0 gives 0 because the
    /// result starts at 0 even when the first threshold is higher; an empty list also gives 0.
    /// </summary>
    private int GetSubMaxIndex(int playerLevel, List<int> configList)
    {
        int maxIndex = 0;
        for (int i = 0; i < configList.Count; i++)
        {
            if (GameUpdateConfig.LOG)
            {
                Debug.Log("GetSubMaxIndex config:  "+configList[i]);
            }
            if (configList[i] > playerLevel)
            {
                break;
            }
            else
            {
                maxIndex = i;
            }
        }
        if (GameUpdateConfig.LOG)
        {
            Debug.Log("GetSubMaxIndex "+maxIndex+"__"+playerLevel);
        }
        return maxIndex;
    }

    /// <summary>
    /// Stops OnLoginStateChanged from being hooked more than once if GameLoadedEvent fires again.
    /// </summary>
    private bool _isRegistLoginState = false;
    private void OnGameLoaded()
    {
        if (_isRegistLoginState) return;
        Singleton<LoginManager>.Instance.OnLoginStateChangedEvent += OnLoginStateChanged;
        _isRegistLoginState = true;
    }


    /// <summary>
    /// Reward handlers are hooked before the disable check, so reward messages are handled even
    /// with updates disabled; the player and level hooks are added only when updates are enabled.
    /// </summary>
    private void OnGameInit()
    {
        Protocol protocol = Singleton<UnityNetWork>.Instance.Protocol;
        protocol.OnResGetResourceUpdateRewardMessage += ResGetResourceUpdateRewardMsg;
        protocol.OnResResourceUpdateRewardInitMessage += ResResourceUpdateRewardInitMsg;

        // 禁用资源更新
        if (AppConst.IsDisableUpdate)
        {
            return;
        }

        //检测当前是否需要资源更新

        _isRegisterGameEvent = true;
        var gm = GameManager.Instance;
        if (gm != null)
        {
            gm.MainPlayer.OnPlayerAttributeChangedEvent += OnPlayerAttributeChanged;
            gm.MainPlayer.OnPlayerInfoReceivedEvent += OnPlayerInfoReceived;
        }

        LevelManager.Instance.LevelStartEvent += LevelStart;
    }

    /// <summary>
    /// On GameStart the thresholds are written to disk for the next launch and also kept in memory
    /// for GetSubLevelConfigs.
    /// </summary>
    private void OnLoginStateChanged(LoginState state)
    {
        if (state == LoginState.GameStart)
        {
            SaveSubPackLevelConfig();
            var resSetting = Singleton<ConfigManager>.Instance.ResourceUpdateSetting.GetConfigById(1);
            if (resSetting == null)
            {
                Debug.LogWarning("ResourceUpdateSetting config is null");
                return;
            }
            _subLevelConfigs = new List<int>();
            for (int i = 0; i < resSetting.PlayerLevel.Length; i++)
            {
                _subLevelConfigs.Add(resSetting.PlayerLevel[i]);
            }
        }
    }

    /// <summary>
    /// Builds the thresholds lazily when OnLoginStateChanged has not filled them; when entry 1 is
    /// missing it returns null and leaves the field null, so the next call tries again.
    /// </summary>
    private List<int> GetSubLevelConfigs()
    {
        if (GameUpdateConfig.LOG)
        {
            Debug.Log("GetSubLevelConfigs");
        }
        if (_subLevelConfigs == null)
        {
            var resSetting = Singleton<ConfigManager>.Instance.ResourceUpdateSetting.GetConfigById(1);
            if (resSetting == null)
            {
                Debug.LogWarning("ResourceUpdateSetting config is null");
                return null;
            }
            _subLevelConfigs = new List<int>();
            for (int i = 0; i < resSetting.PlayerLevel.Length; i++)
            {
                _subLevelConfigs.Add(resSetting.PlayerLevel[i]);
            }
            return _subLevelConfigs;
        }
        else
        {
            return _subLevelConfigs;
        }
    }

    /// <summary>
    /// 响应领取资源更新奖励
    /// </summary>
    /// <param name="message"></param>
    private void ResGetResourceUpdateRewardMsg(Message message)
    {
        ResGetResourceUpdateRewardMessage msg = message as ResGetResourceUpdateRewardMessage;
        if (msg.Result == 0)
        {
            _hasReward = false;
            if (OnReceiveRewardEvent != null)
            {
                OnReceiveRewardEvent();
            }
            if (OnRewardStateEvent != null)
            {
                OnRewardStateEvent();
            }
        }
        else if (msg.Result == 1)
        {
            _hasReward = false;
            if (OnRewardStateEvent != null)
            {
                OnRewardStateEvent();
            }
        }
        else
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning("ResGetResourceUpdateRewardMessage result error: " + msg.Result);
            }
        }
    }

    /// <summary>
    /// 响应资源更新奖励初始化
    /// </summary>
    /// <param name="message"></param>
    private void ResResourceUpdateRewardInitMsg(Message message)
    {
        ResResourceUpdateRewardInitMessage msg = message as ResResourceUpdateRewardInitMessage;
        // State 0 from the server means a reward is available; each init message replaces the
        // reward list.
        _hasReward = (msg.State == 0) ? true : false;
        _rewardList = msg.GetRewardList();

        if (OnRewardStateEvent != null)
        {
            OnRewardStateEvent();
        }
    }

    /// <summary>
    /// 响应资源更新完成后的属性改变事件
    /// </summary>
    /// <param name="type"></param>
    /// <param name="value"></param>
    private void OnPlayerAttributeChanged(PlayerAttributeType type, int value)
    {
        // 所有资源更新已经成功
        if (type != PlayerAttributeType.Level || AllResourceUpdateSuccessed == true)
        {
            return;
        }
        // Only level changes count, and only while some package is still missing; the check may
        // start a forced update.
        CheckPlayerLevel();
    }

    private void OnPlayerInfoReceived()
    {
        // Arrival of player info runs the same check, without the shortcut for when everything is
        // already updated.
        CheckPlayerLevel();
    }

    /// <summary>
    /// Walks folders 0 to maxIndex for the current level and stops at the first one missing from
    /// _updateSuccessSub. Example: thresholds [1, 10, 30], level 15 and only folder 0 done give
    /// maxIndex 1; folder 1 is missing, so play is blocked and ContinueForceUpdate runs.
    /// </summary>
    private void CheckPlayerLevel()
    {
        var playerLevel = GameManager.Instance.MainPlayer.PlayerInfo.PlayerLevel;
        var maxConfigIndex = GetSubMaxIndex(playerLevel, GetSubLevelConfigs());
        bool flag = true;
        for (int i = 0; i <= maxConfigIndex; i++)
        {
            var str = _config.SubpackagesDirectorys[i];
            if (!_updateSuccessSub.Contains(str))
            {
                flag = false;
                break;
            }
        }
        Debug.Log("CheckPlayerLevel: _continueGame " + _continueGame+" Playerlevel "+playerLevel);
        _continueGame = flag;
        if (!_continueGame)
        {
            ContinueForceUpdate();
        }
    }

    /// <summary>
    /// event注册之后马上验证
    /// </summary>
    public void ContinueForceUpdate()
    {
        // An update in progress is promoted to forced and listeners are told; a finished, failed
        // update is started again as forced; a successful finish or any other state changes
        // nothing.
        var manager = ResourceUpdateManager.Instance;
        var updateState = manager.UpdateState;
        var result = manager.UpdateResult;
        if (updateState == ResourceUpdateState.Updating)
        {
            IsForceUpdate = true;
            if (OnStartUpdateEvent != null)
            {
                OnStartUpdateEvent(_isForceUpdate);
            }
        }
        else if (updateState == ResourceUpdateState.Finished && result != ResourceUpdateResult.Success)
        {
            ForceUpdate();
        }
    }

    private void LevelStart()
    {
        // Only main levels trigger the update check.
        if (LevelManager.Instance.IsMainLevel)
        {
            CheckUpdate();
        }
    }

    private void CheckUpdate()
    {
        // Once every package has been updated the check stops here.
        if (AppConst.allResourceUpdateSuccessed)
        {
            return;
        }
        var resSetting = Singleton<ConfigManager>.Instance.ResourceUpdateSetting.GetConfigById(1);
        var loginManager = Singleton<LoginManager>.Instance;
        var playerLevel = GameManager.Instance.MainPlayer.PlayerInfo.PlayerLevel;
        var configList = GetSubLevelConfigs();
        if (configList == null)
        {
            configList = new List<int>();
        }
        var maxConfigIndex = GetSubMaxIndex(playerLevel, configList);
        for (int i = 0; i < _updateSuccessSub.Count; i++)
        {
            if (GameUpdateConfig.LOG)
            {
                Debug.Log("_updateSuccessSub: "+_updateSuccessSub[i]);
            }
        }
        for (int i = 0; i < _config.SubpackagesDirectorys.Length; i++)
        {
            if (GameUpdateConfig.LOG)
            {
                Debug.Log("SubpackagesDirectorys: " + _config.SubpackagesDirectorys[i]);
            }

        }
        // Forces the update when a package needed for the current level is missing, or when the
        // player has reached the last threshold; otherwise the remaining packages download in the
        // background. Example: thresholds [1, 10, 30] and level 30 force the update even when all
        // needed packages are present.
        bool isNeedUpdate = false;
        for (int i = 0; i <= maxConfigIndex; i++)
        {
            if (!_updateSuccessSub.Contains(_config.SubpackagesDirectorys[i]))
            {
                isNeedUpdate = true;
                break;
            }
        }
        // The last threshold is read straight from resSetting, not from the list returned by
        // GetSubLevelConfigs.
        int count = resSetting.PlayerLevel.Length;
        int lastern = resSetting.PlayerLevel[count - 1];
        if (isNeedUpdate || playerLevel >= lastern)
        {
            ForceUpdate();
        }
        else
        {
            BackgroundUpdate();
        }
    }

    public void BackgroundUpdate()
    {
        // Clearing the flag does not close an open update panel; it only keeps later state events
        // from opening it.
        IsForceUpdate = false;

        if (GameUpdateConfig.LOG)
        {
            Debug.Log("GameSub BackgroundUpdate");
        }
        StartInternalUpdate();
    }

    public void ForceUpdate()
    {
        // Setting the flag opens the update panel before the download starts.
        IsForceUpdate = true;

        if (GameUpdateConfig.LOG)
        {
            Debug.Log("GameSub   ForceUpdate");
        }
        StartInternalUpdate();
    }

    public void StartInternalUpdate()
    {
        // Marked internal before the start, so state events take the in-game branch; the manager
        // is reinitialised with the server resource file list from the startup check, and its URL
        // is reset.
        _isInternalUpdate = true;
        var resourceUpdateManager = ResourceUpdateManager.Instance;
        resourceUpdateManager.Init(GameUpdateManager.Instance.ServerGameResourceFile ,_config);
        resourceUpdateManager.ResetResourceUpdateUrl();
        resourceUpdateManager.StartResourceUpdate(null); 
    }

    public void ContinueStartUpdateByVia()
    {
        // Allows downloads over mobile data in the config, then resumes fetching the needed files.
        _config.SetIsAllowViaWWW(true);
        var resourceUpdateManager = ResourceUpdateManager.Instance;
        resourceUpdateManager.StartUpdateNeedResourceFile();
    }

    /// <summary>
    /// 监视资源更新情况
    /// </summary>
    private void CheckUpdateResult()
    {
        // Polls while the update panel is closed: after a network failure, once the device is on a
        // local-area network the update starts again and the timer stops. Opening the panel also
        // stops the polling.
        if (!Singleton<UIManager>.Instance.IsPanelOpend(PanelType.ResourceUpdatePanel))
        {
            var resourceUpdateManager = ResourceUpdateManager.Instance;
            ResourceUpdateState updateState = resourceUpdateManager.UpdateState;
            ResourceUpdateResult result = resourceUpdateManager.UpdateResult;

            if (updateState == ResourceUpdateState.Finished)
            {
                if (result == ResourceUpdateResult.NetworkNotReachable
                    || result == ResourceUpdateResult.NetworkOnlyReachableViaWWAN)
                {
                    if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
                    {

                        Singleton<ResourceUpdateManager>.Instance.StartResourceUpdate(null);
                        _timer.Cancel();
                        _timer = null;
                    }
                }
            }
        }
        else
        {
            _timer.Cancel();
            _timer = null;
        }
    }

    /// <summary>
    /// 发送领取奖励请求
    /// </summary>
    public void ReqReward()
    {
        // The request goes out only when a reward is available and all packages have been updated.
        if (!_hasReward)
            return;

        if (!AllResourceUpdateSuccessed)
            return;

        ReqGetResourceUpdateRewardMessage message = new ReqGetResourceUpdateRewardMessage();
        Singleton<UnityNetWork>.Instance.SendMessage(message, false);
    }
}
