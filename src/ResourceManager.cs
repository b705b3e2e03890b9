/*
 * Caches loaded assets by name and hands out instances, including pooled instances that are reused
 * instead of created again. Assets load either at once or through per-priority queues that Update
 * drains each frame. Both paths share _finishedDict, so an asset loaded either way is returned
 * from the cache afterwards. Async loads that end with no asset go to _failedSet, so callers
 * polling IsFinishLoad stop waiting. Awake builds the queues and must run before Update or any
 * async load; static helpers read, write, copy and delete text files under the persistent data
 * path.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Loads prefabs and other assets by name (the folder and bundle come from the resource path
/// table), queues async loads by priority, keeps the finished ones, creates instances and keeps
/// spawn pools of instances for reuse. Also reads and writes the game's text files, the copy in the
/// persistent data path first.
/// </summary>
public class ResourceManager : Singleton<ResourceManager>
{
    /// <summary>
    /// Caps how many requests are started at once within one priority queue, not across all queues
    /// together.
    /// </summary>
    public const int MAX_ASYNC_LOAD_COUNT = 5;
    public const string TEXT_EXT = ".txt";

    /// <summary>
    /// Release runs Clear on each request, so a request's fields can only be read before it goes
    /// back to the pool.
    /// </summary>
    private ObjectPool<PrefabRequest> _prefabRequestPool = new ObjectPool<PrefabRequest>(null, request => request.Clear());
    private PrefabRequestList[] _requestLists;
    /// <summary>
    /// Keyed by asset name alone, so two assets of different types with the same name share one
    /// entry.
    /// </summary>
    private Dictionary<string, Object> _finishedDict = new Dictionary<string, Object>();
    /// <summary>
    /// Holds names whose last async load ended with no asset; a new async request for the same name
    /// removes it.
    /// </summary>
    private HashSet<string> _failedSet = new HashSet<string>();
    private Dictionary<string, List<Transform>> _spawnPools = new Dictionary<string, List<Transform>>();
    /// <summary>
    /// Holds the prefab name of every instance any pool has created and is shared by all pools;
    /// Spawn and DespawnAll use it to match instances to a prefab.
    /// </summary>
    private Dictionary<Transform, string> _spawnedPrefabNames = new Dictionary<Transform, string>();

    public ObjectPool<PrefabRequest> PrefabRequestPool
    {
        get
        {
            return _prefabRequestPool;
        }
    }

    protected override void Awake()
    {
        base.Awake();
        // Creates one queue per ResourcePriority value below MaxCount; LoadPrefabAsync indexes
        // this array by the priority's int value.
        _requestLists = new PrefabRequestList[(int)ResourcePriority.MaxCount];
        for (int i = 0; i < _requestLists.Length; ++i)
        {
            _requestLists[i] = new PrefabRequestList(MAX_ASYNC_LOAD_COUNT);
        }
    }

    #region Text files
    /// <summary>
    /// Ends with a separator, so a file name can be appended directly.
    /// </summary>
    public static string PersistentDataPath
    {
        get
        {
            return Application.persistentDataPath + "/";
        }
    }

    /// <summary>
    /// The file under the persistent data path if there is one, otherwise the packaged text asset;
    /// null when neither exists.
    /// </summary>
    public static string LoadTextFile(string path, string ext)
    {
        // For example, path "save/option" with ".txt" gives persistentDataPath +
        // "/save/option.txt"; the Resources.Load fallback below takes the path without the
        // extension.
        string fullPath = PersistentDataPath + path + ext;
        if (File.Exists(fullPath))
        {
            return File.ReadAllText(fullPath);
        }
        TextAsset textAsset = Resources.Load<TextAsset>(path);
        return textAsset != null ? textAsset.text : null;
    }

    public static void SaveTextFile(string path, string text, string ext = TEXT_EXT)
    {
        string fullPath = PersistentDataPath + path + ext;
        // Creates any missing folders of a nested path, which File.WriteAllText would not do
        // itself.
        Directory.CreateDirectory(Path.GetDirectoryName(fullPath));
        File.WriteAllText(fullPath, text);
    }

    public static void CopyFile(string srcPath, string dstPath)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(dstPath));
        // Passing true overwrites an existing destination file.
        File.Copy(srcPath, dstPath, true);
    }

    public static void DeleteFile(string path, bool isFullPath)
    {
        // Adds no extension, unlike LoadTextFile and SaveTextFile; a file that does not exist is
        // ignored.
        string fullPath = isFullPath ? path : PersistentDataPath + path;
        if (File.Exists(fullPath))
        {
            File.Delete(fullPath);
        }
    }

    /// <summary>
    /// The text of a packaged text asset found by name; null when there is none.
    /// </summary>
    public string LoadTextAsset(string name)
    {
        // Goes through the prefab cache, so the text asset stays in _finishedDict after this call.
        TextAsset textAsset = LoadPrefab<TextAsset>(name, false);
        return textAsset != null ? textAsset.text : null;
    }
    #endregion

    #region Prefabs
    public static ResourcePathConfig.ResourcePath GetResourcePath(string name)
    {
        return Singleton<ConfigManager>.Instance.ResourcePath.Path.GetResourcePath(name);
    }

    private static string FindPath(string name)
    {
        ConfigManager configMgr = Singleton<ConfigManager>.Instance;
        if (configMgr == null || configMgr.ResourcePath == null)
        {
            // With no config loaded, the load below receives an empty path.
            return string.Empty;
        }
        return configMgr.ResourcePath.Path.FindPath(name);
    }

    private static string FindAssetBundleName(string name)
    {
        ConfigManager configMgr = Singleton<ConfigManager>.Instance;
        if (configMgr == null || configMgr.ResourcePath == null)
        {
            return string.Empty;
        }
        // An unlisted name yields the empty entry from GetResourcePath, so its bundle name is an
        // empty string.
        return configMgr.ResourcePath.Path.GetResourcePath(name).assetBundleName;
    }

    public T LoadPrefab<T>(string name, bool isCritical) where T : Object
    {
        return LoadPrefab<T>(FindPath(name), FindAssetBundleName(name), name, isCritical);
    }

    /// <summary>
    /// Synchronous load; a prefab already loaded is returned as it is.
    /// </summary>
    public T LoadPrefab<T>(string path, string assetBundleName, string name, bool isCritical) where T : Object
    {
        Object asset;
        if (!_finishedDict.TryGetValue(name, out asset))
        {
            // The request is borrowed from the pool only for this call; FinishLoadAsync(true)
            // completes the load before Release clears the request.
            PrefabRequest request = _prefabRequestPool.Get();
            Callback<Object, object> callback = null;
            request.Init(path, assetBundleName, name, typeof(T), isCritical, callback, null, false, false);
            asset = request.FinishLoadAsync(true);
            _prefabRequestPool.Release(request);
            // A failed sync load is neither cached nor added to _failedSet, so IsFinishLoad stays
            // false for that name.
            if (asset == null)
            {
                return null;
            }
            _finishedDict[name] = asset;
        }
        return AsType<T>(asset);
    }

    public bool LoadPrefabAsync<T>(string name, ResourcePriority priority, bool isCritical = false, Callback<Object, object> callback = null) where T : Object
    {
        return LoadPrefabAsync<T>(FindPath(name), FindAssetBundleName(name), name, priority, isCritical, callback);
    }

    /// <summary>
    /// Queues the load; the callback gets the asset when it has loaded. Returns false only for a
    /// request without a name.
    /// </summary>
    public bool LoadPrefabAsync<T>(string path, string assetBundleName, string name, ResourcePriority priority, bool isCritical, Callback<Object, object> callback = null) where T : Object
    {
        if (string.IsNullOrEmpty(name))
        {
            return false;
        }
        Object asset;
        // An asset already in the cache runs the callback at once, inside this call, with a null
        // parameter.
        if (_finishedDict.TryGetValue(name, out asset))
        {
            if (callback != null)
            {
                callback(asset, null);
            }
            return true;
        }
        // Clears an earlier failure, so IsFinishLoad turns false until this new request ends.
        _failedSet.Remove(name);
        PrefabRequest request = _prefabRequestPool.Get();
        request.Init(path, assetBundleName, name, typeof(T), isCritical, callback, null, true, false);
        // Nothing starts here; Update starts the request once it reaches the front of its queue. A
        // name queued twice gives two requests, and the later one to finish overwrites the cache
        // entry.
        _requestLists[(int)priority].List.Add(request);
        return true;
    }

    /// <summary>
    /// True once the load has ended, with or without an asset.
    /// </summary>
    public bool IsFinishLoad(string name)
    {
        return _finishedDict.ContainsKey(name) || _failedSet.Contains(name);
    }

    public bool IsInFinishedList(string name)
    {
        return _finishedDict.ContainsKey(name);
    }

    public T GetPrefab<T>(string name) where T : Object
    {
        Object asset;
        // A missing name leaves asset null, and AsType returns that as null.
        _finishedDict.TryGetValue(name, out asset);
        return AsType<T>(asset);
    }

    public void UnloadPrefab(string name)
    {
        Object asset;
        if (_finishedDict.TryGetValue(name, out asset))
        {
            _finishedDict.Remove(name);
            Resources.UnloadAsset(asset);
        }
    }

    public Texture LoadTextureAsset(string textureName, string assetBundleName, bool isCritical)
    {
        return LoadPrefab<Texture>(FindPath(textureName), assetBundleName, textureName, isCritical);
    }

    /// <summary>
    /// An instance of a prefab, loaded now if it is not loaded yet; null when there is no prefab.
    /// </summary>
    public T CreateInstance<T>(string name) where T : Object
    {
        // Loads as Object so that AsType can turn the instance into a GameObject or into a
        // component of it.
        Object prefab = LoadPrefab<Object>(name, false);
        if (prefab == null)
        {
            return null;
        }
        return AsType<T>(Instantiate(prefab));
    }

    public static T CreateInstance<T>(T prefab) where T : Object
    {
        return Instantiate(prefab);
    }

    /// <summary>
    /// Converts an asset to T, returning a matching asset as it is and otherwise going through its
    /// GameObject. For example, a GameObject prefab asked for as Transform gives its Transform
    /// component, and a Component asked for as GameObject gives the object it sits on. An asset
    /// that is neither, such as a TextAsset asked for as GameObject, gives null.
    /// </summary>
    private static T AsType<T>(Object asset) where T : Object
    {
        if (asset == null || asset is T)
        {
            return asset as T;
        }
        GameObject go = asset as GameObject;
        if (go == null && asset is Component)
        {
            go = ((Component)asset).gameObject;
        }
        if (go == null)
        {
            return null;
        }
        if (typeof(T) == typeof(GameObject))
        {
            return go as T;
        }
        return go.GetComponent(typeof(T)) as T;
    }

    void Update()
    {
        // Runs the highest priority index first, so its finished callbacks fire earlier in the
        // frame.
        for (int p = _requestLists.Length - 1; p >= 0; --p)
        {
            UpdateRequestList(_requestLists[p]);
        }
    }

    private void UpdateRequestList(PrefabRequestList requestList)
    {
        List<PrefabRequest> list = requestList.List;
        // The first CurLoadingCount entries of the list are the started ones, and this loop starts
        // waiting entries from the front until the cap is reached. Example: with 7 queued, none
        // started and a cap of 5, entries 0 to 4 start and the count becomes 5.
        while (requestList.CurLoadingCount < requestList.MaxAsyncLoadCount && requestList.CurLoadingCount < list.Count)
        {
            list[requestList.CurLoadingCount].StartLoadAsync();
            requestList.CurLoadingCount++;
        }
        int i = 0;
        while (i < requestList.CurLoadingCount)
        {
            PrefabRequest request = list[i];
            if (!request.UpdateLoadAsync())
            {
                ++i;
                continue;
            }
            // Removing a started entry shifts the rest down and lowers the count by one, so the
            // started entries stay at the front. i is not advanced, because the next entry has
            // moved into slot i. Example: when entry 2 of 5 started finishes, the count becomes 4
            // and the waiting entry now at index 4 starts on the next frame.
            list.RemoveAt(i);
            requestList.CurLoadingCount--;
            FinishRequest(request);
        }
    }

    private void FinishRequest(PrefabRequest request)
    {
        Object asset = request.FinishLoadAsync(true);
        if (asset == null)
        {
            // Marks the name as failed so IsFinishLoad reports the load as ended.
            _failedSet.Add(request.prefabName);
        }
        else
        {
            _finishedDict[request.prefabName] = asset;
        }
        // Callbacks receive the asset even when it is null, so they must handle a failed load.
        if (request.callback != null)
        {
            request.callback(asset, request.Param);
        }
        if (request.callback1 != null)
        {
            request.callback1(asset, request.Param, request.Param1);
        }
        // Released last, because Clear wipes the callbacks and parameters read above.
        _prefabRequestPool.Release(request);
    }
    #endregion

    #region Spawn pools
    public void RegistSpawnPool(string poolName)
    {
        if (!_spawnPools.ContainsKey(poolName))
        {
            _spawnPools.Add(poolName, new List<Transform>());
        }
    }

    /// <summary>
    /// A despawned instance of the prefab from the pool, or a new one, placed and activated.
    /// </summary>
    public Transform Spawn(string poolName, string prefabName, Vector3 position, Quaternion rotation, Transform parent)
    {
        List<Transform> pool;
        // An unregistered pool name gives null, so RegistSpawnPool must run first.
        if (!_spawnPools.TryGetValue(poolName, out pool))
        {
            return null;
        }
        Transform instance = null;
        for (int i = 0; i < pool.Count; ++i)
        {
            // An inactive instance of the same prefab is free for reuse; entries for destroyed
            // instances compare equal to null and are skipped.
            if (pool[i] != null && !pool[i].gameObject.activeSelf && _spawnedPrefabNames[pool[i]] == prefabName)
            {
                instance = pool[i];
                break;
            }
        }
        if (instance == null)
        {
            // Loads the prefab synchronously if it is not cached yet; returns null when no prefab
            // is found.
            instance = CreateInstance<Transform>(prefabName);
            if (instance == null)
            {
                return null;
            }
            pool.Add(instance);
            _spawnedPrefabNames[instance] = prefabName;
        }
        // Passing false keeps the local transform values, and the world position and rotation set
        // next override them anyway.
        instance.SetParent(parent, false);
        instance.position = position;
        instance.rotation = rotation;
        instance.gameObject.SetActive(true);
        return instance;
    }

    public void Despawn(string poolName, Transform instance)
    {
        // Only deactivates an active instance of this pool; the instance stays in the pool for
        // Spawn to reuse.
        if (IsSpawned(poolName, instance))
        {
            instance.gameObject.SetActive(false);
        }
    }

    public void DespawnAll(string poolName, string prefabName)
    {
        List<Transform> pool;
        if (!_spawnPools.TryGetValue(poolName, out pool))
        {
            return;
        }
        for (int i = 0; i < pool.Count; ++i)
        {
            // Instances that are already inactive are set inactive again, which has no effect.
            if (pool[i] != null && _spawnedPrefabNames[pool[i]] == prefabName)
            {
                pool[i].gameObject.SetActive(false);
            }
        }
    }

    public bool IsSpawned(string poolName, Transform instance)
    {
        List<Transform> pool;
        return instance != null && _spawnPools.TryGetValue(poolName, out pool) && pool.Contains(instance) && instance.gameObject.activeSelf;
    }
    #endregion
}
