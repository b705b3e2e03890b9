/*
 * Runs the startup resource-update flow for a Unity game. Awake keeps only the https entries of
 * downloadURL and seeds the obscured-value crypto keys; unless updates are disabled, it also hides
 * the game initializer, fills AppConst and starts the UpdateGame coroutine. That coroutine loads
 * the updating panel, waits for screen-resolution setup, and hands the list of package folders to
 * GameUpdateManager. When ResourceUpdateManager reports a successful finish, the handler writes a
 * .cfg file for each of three assemblies. It then compares each against its .cfg.ld record to
 * choose between a restart and StartGame, which re-enables the initializer.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using GameUpdate;
using System.Collections.Generic;
using System;
using System.IO;
using System.Text;
using System.Linq;
using ObscuredTypes = CodeStage.AntiCheat.ObscuredTypes;
using Json = Newtonsoft.Json;
using System.Text.RegularExpressions;

/// <summary>
/// 游戏启动类,
/// 在这里实现游戏启动流程,
/// 检查资源版本，如果需要更新，显示更新界面
/// </summary>
public class LhslGameUpdate : MonoBehaviour
{
    /// <summary>
    /// 加解密用的key
    /// </summary>
    const string CRYPTO_KEY = "35618";

    /// <summary>
    /// Defaults to true, in which case Awake skips the whole update branch and _config stays null.
    /// </summary>
    [HideInInspector]
    public bool disableUpdate = true;
    /// <summary>
    /// Passed on unchanged as AppConst.LocalAppVersion.
    /// </summary>
    [HideInInspector]
    public int AppVersion = -1;
    public bool isAutoGame = false;
    //游戏版本信息来源URL
    public string gameVersionURL;

    public string country;

    public string[] downloadURL;
    public string[] downloadUrlIOS;
    /// <summary>
    /// Holds the https-only subset of downloadURL, built in Awake; it is empty until then.
    /// </summary>
    string[] _androidUrl = new string[0];

    /// <summary>
    /// Cached result of GetUpdateWhiteFolder, reallocated only when the needed length changes.
    /// </summary>
    string[] _whiteDirectories = null;

    private DebugMode _debugMode = null;

    /// <summary>
    /// Round-robin cursor into DownloadURL, advanced by GetNextDownloadURL.
    /// </summary>
    private int _curDownloadUrlId = 0;


    /// <summary>
    /// Never returns an empty array: with no https URLs it yields one String.Empty entry, so index
    /// 0 is always valid.
    /// </summary>
    public string[] DownloadURL
    {
        get
        {
            var result = _androidUrl;
            if (result.Length == 0)
                result = new string[] { String.Empty };
            return result;
        }
    }

    /// <summary>
    /// 获得下一个下载资源的基础URL
    /// </summary>
    /// <returns></returns>
    public string GetNextDownloadURL()
    {
        // With two URLs, successive calls return url0, url1, then the cursor reaches 2, wraps to 0
        // and returns url0 again.
        var urls = DownloadURL;
        if (_curDownloadUrlId >= urls.Length)
            _curDownloadUrlId = 0;

        var url = urls[_curDownloadUrlId];
        _curDownloadUrlId++;
        return url;
    }
    /// <summary>
    /// 初始化其他配置
    /// </summary>
    void InitOtherConfig()
    {
        // Debug mode is switched on whenever a cached DebugMode record loads; the record's
        // contents are not read here.
        var debugMode = JsonUtility.Load<DebugMode>("Cache/DebugMode");
        if (debugMode != null)
            DebugMode.EnableDebug();

        Global.AUTO_GAME = isAutoGame;
    }

    //更新面板，所有AB都下载完后消失
    public string uiPrefabPath = "Prefabs/UI/GameUpdate/";
    public string updatePanelAB = "uiprefab.gameupdate";
    public string updatingPanelPrefab = "UI Root Updating";

    /// <summary>
    /// Bundles the updating panel needs; the same list is passed to LoadPrefabAsync and recorded by
    /// SaveUpdatingUI.
    /// </summary>
    string[] updatePanelABDependcy = new string[] { "uiprefab.gameupdate", "assets.ui.atlas.updating", "assets.ui.fonts.fonts" ,"shader", "uiprefab.login" };

    /// <summary>
    /// Unity回调函数
    /// 设置加密key，网址，初始化SDK，调用资源检查
    /// </summary>
    void Awake()
    {
        InitOtherConfig();

        // The pattern is anchored at the start, so only entries beginning with "https" are kept,
        // in their original order; a failed match gives an empty string and is skipped.
        var reg = new Regex("^https.*");
        var httpsUrl = new List<string>();
        for (int i = 0; i < downloadURL.Length; i++)
        {
            var item = downloadURL[i];
            if (!String.IsNullOrEmpty(reg.Match(item).ToString()))
            {
                httpsUrl.Add(item);
            }
        }
        _androidUrl = httpsUrl.ToArray();

        Global.AUTO_GAME = isAutoGame;
        PlatformUtil.InitSDK();
        // The long tick count is cast to int, keeping its low 32 bits as the seed; the int Range
        // excludes its upper bound, so the key lies in -999999..999998.
        UnityEngine.Random.InitState((int)DateTime.Now.Ticks);
        var randomKey = UnityEngine.Random.Range(-999999, 999999);
        //设置加密key
        ObscuredTypes.ObscuredFloat.SetNewCryptoKey(randomKey);
        ObscuredTypes.ObscuredInt.SetNewCryptoKey(randomKey);

        ObscuredTypes.ObscuredString.SetNewCryptoKey(CRYPTO_KEY);

        // This first call takes DownloadURL[0] and leaves the cursor at 1.
        Singleton<ResourceDownloadManager>.Instance.DownloadURL = GetNextDownloadURL();

        if (disableUpdate)
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning("Game update is disabled.");
            }
        }
        else
        {
            GameInitializer initializer = Singleton<GameInitializer>.Instance;
            // The initializer stays inactive until StartGame reactivates it, so game startup waits
            // for the update to succeed.
            initializer.gameObject.SetActive(false);
            Singleton<ResourceUpdateManager>.Instance.OnResourUpdateStateChangedEvent += OnResourUpdateStateChanged;

            AppConst.IsDisableUpdate = disableUpdate;
            AppConst.Channel = PlatformUtil.GetChannelLabel();
            AppConst.Country = country;
            AppConst.ResourceUrl = DownloadURL;
            AppConst.GameVersionUrl = gameVersionURL;
            AppConst.LocalAppVersion = AppVersion;

            // The config and first-package folder must exist before StartGameUpdate, because
            // UpdateGame passes _config to GameUpdateManager.Init and GetUpdateWhiteFolder reads
            // its SubpackagesDirectorys.
            _config = new LhslGameUpdateConfig();
            _config.InitConfig();
            _config.CreateFirstPackageFolder();
            StartGameUpdate();
        }
    }

    public void StartGameUpdate()
    {
        StartCoroutine(UpdateGame());
    }

    IEnumerator UpdateGame()
    {
        Singleton<GameUpdateManager>.Instance.Init(_config);
        LoadUpdatePanelAsync();

        InitScreenResolution irs = SceneSingleton<InitScreenResolution>.Instance;
        if (irs != null)
        {
            // Waits one frame at a time until resolution setup succeeds; with no
            // InitScreenResolution in the scene it continues at once.
            while (!irs.IsSuccess)
            {
                yield return null;
            }
        }
        Singleton<GameUpdateManager>.Instance.StartGameUpdate(GetUpdateWhiteFolder());
    }

    string[] GetUpdateWhiteFolder()
    {

        // Non-mini builds whitelist every package; mini builds take the first GetSubMaxIndex()+1
        // subpackage folders, e.g. index 2 gives SubpackagesDirectorys[0..2].
        if (!AppConst.isMini)
            return LhslGameUpdateConfig.AllPackage;
        int maxIndex = GetSubMaxIndex();

        // Because the array is reused when the length matches, a later call overwrites the array
        // returned earlier.
        if (_whiteDirectories == null || _whiteDirectories.Length != maxIndex + 1)
        {
            _whiteDirectories = new string[maxIndex + 1];
        }
        for (int i = 0; i <= maxIndex; i++)
        {
            _whiteDirectories[i] = _config.SubpackagesDirectorys[i];
        }

        return _whiteDirectories;
    }


    /// <summary>
    /// 资源状态变化回调
    /// </summary>
    /// <param name="state">资源更新状态</param>
    void OnResourUpdateStateChanged(ResourceUpdateState state)
    {
        // Only the Finished state with a Success result is acted on; any other outcome leaves the
        // initializer inactive.
        if (state == ResourceUpdateState.Finished)
        {
            //更新完成，判断是否成功
            var manager = Singleton<ResourceUpdateManager>.Instance;
            if (manager.UpdateResult == ResourceUpdateResult.Success)
            {
                SaveUpdatingUI();
                //更新资源成功，执行游戏流程
                var gm = Singleton<GameUpdateManager>.Instance;
                // The .cfg files are written first; the restart check that follows reads the
                // separate .cfg.ld files.
                SaveCfgOnUpdateOk("Assembly-CSharp.dll");
                SaveCfgOnUpdateOk("Assembly-CSharp-firstpass.dll");
                SaveCfgOnUpdateOk("Assembly-UnityScript.dll");

                //如果dll需要重启
                if (CheckNeedReStart("Assembly-CSharp.dll")
                    || CheckNeedReStart("Assembly-CSharp-firstpass.dll")
                    || CheckNeedReStart("Assembly-UnityScript.dll"))
                {
                    gm.ResetartGame();
                }
                else if (!IsCfgLDExist("Assembly-CSharp.dll"))  //cfg.ld不存在
                {
                    var path = Application.persistentDataPath;
                    var errInfo = String.Format("CfgLDnotFound:{0} device:{1} os:{2}", path, Global.device, Global.os);
                    HttpLogMgr.SendLog((int)HttpLogMgr.TYPE.DEBUG, errInfo);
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

    ///开始游戏
    public static void StartGame()
    {
        //释放资源
        Singleton<ResourceUpdateManager>.Instance.UnloadAssetBundle();
        // Runs after the update bundles are unloaded, then forces a collection to free their
        // memory.
        GameInitializer initializer = Singleton<GameInitializer>.Instance;
        initializer.gameObject.SetActive(true);
        MemoryManager.GCCollect();
    }

    /// <summary>
    /// Reused across saves and cleared at the start of each one.
    /// </summary>
    Dictionary<string, string> _updatingUIDic = new Dictionary<string, string>();
    /// <summary>
    /// 存储update的AB路径，以便第二次执行update 的时候快速创建updatePanel
    /// </summary>
    void SaveUpdatingUI()
    {
        var resourceManagerImpl = Singleton<ResourceManagerImpl>.Instance;
        _updatingUIDic.Clear();
        for (int i = 0; i < updatePanelABDependcy.Length; ++i)
        {
            var abName = updatePanelABDependcy[i];
            var fileName = resourceManagerImpl.GetResourceFileName(abName);
            // Only external file names are recorded; a bundle resolving elsewhere maps to an empty
            // string, e.g. {"shader":""}.
            var isExternal = FileUtil.IsExternalPath(fileName);
            var savefileName = string.Empty;
            if (isExternal)
            {
                savefileName = fileName;
            }
            _updatingUIDic.Add(abName,savefileName);
        }
        var s = Newtonsoft.Json.JsonConvert.SerializeObject(_updatingUIDic,Newtonsoft.Json.Formatting.None);
        // Saved as compact JSON under Cache/UpdateAB.
        ResourceManager.SaveTextFile("Cache/UpdateAB", s, ".txt");
    }

    public class InternalDllInfo
    {
        public string path;
        public long size;
        public string crc;
        public bool isSuccess;

        public InternalDllInfo(string[] strs)
        {
            try
            {
                //第一行为路径
                path = strs[0];
                path = path.Trim();
                //第二行为文件大小
                size = Int64.Parse(strs[1]);
                //第三行为crc值
                crc = strs[2];
                Debug.LogFormat("InternalDllInfo,Path:{0},Size:{1},Crc{2}", path, size, crc);

                isSuccess = true;
                // "Assembly-CSharp-firstpass.dll" does not contain this substring, so only the
                // main assembly's path is stored in Global and logged.
                if (path.Contains("Assembly-CSharp.dll"))
                {
                    Global.mono_load_dll_path = path;//读取dll_cfg 保存LoadDll路径到Global mono_load_dll_path
                    var rtStr = String.Format("mono_load_path:{0} size:{1} crc:{2}", path, size, crc);
                    HttpLogMgr.SendLog((int)HttpLogMgr.TYPE.DEBUG, rtStr);

                }
            }
            //路径解析错误或者文件大小解析错误
            catch (Exception ex)
            {
                Debug.LogErrorFormat("InternalDllInfo read failed!,error:{0}", ex.ToString());
                isSuccess = false;
            }
        }
    }

    bool IsCfgLDExist(string dllName)
    {
        // Checks for persistentDataPath/<dllName>.cfg.ld.
        string savePathLD = string.Format("{0}/{1}.cfg.ld", Application.persistentDataPath, dllName);
        Debug.LogFormat("GetInternalDllInfo,LoadPath:{0}", savePathLD);
        if (!File.Exists(savePathLD))
        {
            return false;
        }
        return true;
    }

    void OnRestartGame(bool yesOrNo)
    {
        Singleton<GameManager>.Instance.QuitGame();
    }

    void SaveCfgOnUpdateOk(string dllname)
    {
        //save cfg
        string dllPath = Singleton<ResourceManagerImpl>.Instance.GetResourceFileName(dllname).Trim() + "\0";
        string savePath = string.Format("{0}/{1}.cfg", Application.persistentDataPath, dllname);
        var res = Singleton<ResourceManagerImpl>.Instance.GetResourceFileInfo(dllname);
        if (res != null && !string.IsNullOrEmpty(dllPath))
        {
            var text = string.Format("Assembly-CSharp! path:{0}", dllPath);
            HttpLogMgr.SendLog((int)HttpLogMgr.TYPE.DEBUG, text);
            Debug.Log(text);
            File.WriteAllBytes(savePath, Encoding.ASCII.GetBytes(dllPath));
        }
        else
        {
            // Without resource file info the .cfg holds the literal text "null".
            File.WriteAllBytes(savePath, Encoding.ASCII.GetBytes("null"));
        }
        Debug.LogFormat("SaveCfgOnUpdateOk,DllName:{0},Path:{1},SavePath:{2}", dllname, dllPath, savePath);
    }


    InternalDllInfo GetInternalDllInfo(string dllName)
    {
        string savePathLD = string.Format("{0}/{1}.cfg.ld", Application.persistentDataPath, dllName);
        Debug.LogFormat("GetInternalDllInfo,LoadPath:{0}", savePathLD);
        // Returns null when no .cfg.ld exists; otherwise the parsed record, whose isSuccess must
        // still be checked.
        if (IsCfgLDExist(dllName))
        {
            Debug.Log("GetInternalDllInfo file is exists");
            return new InternalDllInfo(File.ReadAllLines(savePathLD, Encoding.UTF8));
        }
        Debug.Log("GetInternalDllInfo file is not exists");
        return null;
    }

    LhslGameUpdateConfig _config;

    /// <summary>
    /// A missing or unparsable record, or no current resource info, means no restart.
    /// </summary>
    bool CheckNeedReStart(string dllname)
    {
        var dllInfo = GetInternalDllInfo(dllname);
        if (dllInfo == null || !dllInfo.isSuccess)
        {
            Debug.LogFormat("DllInfoIsNull,DllName:{0}", dllname);
            return false;
        }
        Debug.LogFormat("dllInfo path:{0} size:{1} crc:{2}", dllInfo.path, dllInfo.size, dllInfo.crc);
        var info = Singleton<ResourceManagerImpl>.Instance;
        var dllPath = info.GetResourceFileName(dllname);
        var res = info.GetResourceFileInfo(dllname);
        if (res != null && dllPath != string.Empty)
        {
            Debug.LogFormat("Path:{0},dllPath:{1}", dllPath, dllInfo.path);
            // Matching paths mean no restart, but a recorded "fail" never counts as a match and
            // falls through to the size/CRC test.
            if (dllPath == dllInfo.path && !dllInfo.path.Equals("fail"))
            {
                Debug.LogFormat("Path is Equal!");
                return false;
            }
            // Example: record at path A with size 100 and CRC X, current path B with size 100 and
            // CRC X gives false; current size 120 gives true.
            if (dllInfo.size == res.Size && dllInfo.crc == res.CRC)
            {
                Debug.LogFormat("Size && CRC is Equal!");
                return false;
            }
            Debug.LogFormat("resInfo path:{0} size:{1} crc:{2}", dllPath, res.Size, res.CRC);
            return true;
        }
        return false;

    }

    bool _isUpdatingPanelLoaded = false;

    /// <summary>
    /// 加载更新界面
    /// </summary>
    void LoadUpdatePanelAsync()
    {
        // The flag is set only in OnLoadUpdatePanel, so it blocks reloading only after the first
        // load has completed.
        if (_isUpdatingPanelLoaded)
            return;
        var resourceUpdateManager = Singleton<ResourceUpdateManager>.Instance;
        resourceUpdateManager.LoadPrefabAsync<Transform>(updatePanelAB, updatingPanelPrefab, updatePanelABDependcy, OnLoadUpdatePanel);
    }

    void OnLoadUpdatePanel(UnityEngine.Object prefab, object param = null)
    {
        // Only a GameObject result is instantiated and shown, but the flag is set either way, so a
        // failed load is not retried.
        var pfb = prefab as GameObject;
        if (pfb != null)
        {
            pfb = ResourceManager.CreateInstance<GameObject>(pfb);
            var panel = pfb.GetComponent<Transform>();
            panel.gameObject.SetActive(true);
        }

        _isUpdatingPanelLoaded = true;
    }

    /// <summary>
    /// Level thresholds loaded lazily from Cache/SubLevelCache by GetSubMaxIndex.
    /// </summary>
    List<int> _subLevelConfigs = null;

    void LoadSubPackLevelConfig()
    {
        _subLevelConfigs = JsonUtility.Load<List<int>>("Cache/SubLevelCache");
    }

    /// <summary>
    /// Returns the index of the last threshold at or below the player's max level, stopping at the
    /// first one above it. With thresholds [1,10,20] and level 15, it gives 0, then 1, then breaks
    /// at 20, so the result is 1. An empty list or a first threshold above the level gives 0, so at
    /// least one subpackage folder is whitelisted.
    /// </summary>
    int GetSubMaxIndex()
    {
        if (_subLevelConfigs == null)
            LoadSubPackLevelConfig();
        int sameCount = 0;
        int playerMaxLevel = Singleton<GameLogCacheManager>.Instance.GetPlayerMaxLevel();
        for (int i = 0; i < _subLevelConfigs.Count; i++)
        {
            if (_subLevelConfigs[i] > playerMaxLevel)
            {
                break;
            }
            sameCount = i;
        }
        return sameCount;
    }
}
