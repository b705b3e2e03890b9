/*
 * PrefabRequest loads one prefab, from an asset bundle when AssetBundleManager has one under the
 * request's bundle name, otherwise from Resources at path plus prefabName. Init stores the target,
 * resets the state, optionally starts loading and reports whether loading has ended. Callers then
 * poll UpdateLoadAsync until it returns true and take the result from FinishLoadAsync, which can
 * also load synchronously. Clear releases any bundle the request marked as used, ready for reuse
 * through ResourceManager's pool. PrefabRequestList holds pending requests, the first
 * CurLoadingCount of them counted as loading, and on Clear keeps critical ones while releasing the
 * rest to that pool.
 */
using System.Collections.Generic;
using UnityEngine;

public class PrefabRequest
{
    public string   path;
    public string   assetBundleName;
    public string   prefabName;
    public System.Type    type;
    public bool     isCritical;
    public Callback<UnityEngine.Object, object> callback;
    public Callback<UnityEngine.Object, object, object> callback1;

    private object param;
    public object Param { get { return param; } }

    private object param1;
    public object Param1 { get { return param1; } }

    /// <summary>
    /// Null is ignored, so an existing value survives; Init assigns param directly, and there a
    /// null does clear it.
    /// </summary>
    public void SetParam(object pa)
    {
        if (pa == null)
        {
            return;
        }
        param = pa;
    }

    public void SetParam1(object pa1)
    {
        if (pa1 == null)
        {
            return;
        }
        param1 = pa1;
    }

    private ResourceRequest _resourceRequest;

    private bool _isLoadFromAssetBundle;
    private bool _isLoadAssetBundleAync;
    private bool _isLoading;
    private bool _isLoadFailed;
    private bool _isLoaded;
    private bool _isLoadingAsset;

    private float _costTime;

    /// <summary>
    /// isLoadWhenInit defaults to false here but to true in the other overload. When it is false
    /// nothing is loading yet, so the closing UpdateLoadAsync returns false.
    /// </summary>
    public bool Init(string path, string assetBundleName, string prefabName, System.Type type, 
        bool isCritical = false, Callback<UnityEngine.Object, object> callback = null, object param = null, 
        bool isLoadAssetBundleAync = false, bool isLoadWhenInit = false)
    {
        this.path = path;
        this.assetBundleName = assetBundleName;
        this.prefabName = prefabName;
        this.type = type;
        this.isCritical = isCritical;
        this.callback = callback;
        this.param = param;

        _isLoadAssetBundleAync = isLoadAssetBundleAync;

        _resourceRequest = null;
        _isLoadFromAssetBundle = false;
        _isLoading = false;
        _isLoaded = false;
        _isLoadFailed = false;
        _isLoadingAsset = false;

        if (isLoadWhenInit)
        {
            StartLoadAsync(true);
        }

        return UpdateLoadAsync();
    }

    public bool Init(string path, string assetBundleName, string prefabName, System.Type type, 
        bool isCritical = false, Callback<UnityEngine.Object, object, object> callback = null, object param = null, object param1 = null, 
        bool isLoadAssetBundleAync = false, bool isLoadWhenInit = true)
    {
        this.path = path;
        this.assetBundleName = assetBundleName;
        this.prefabName = prefabName;
        this.type = type;
        this.isCritical = isCritical;
        this.callback1 = callback;
        this.param = param;
        this.param1 = param1;

        _isLoadAssetBundleAync = isLoadAssetBundleAync;

        _resourceRequest = null;
        _isLoadFromAssetBundle = false;
        _isLoading = false;
        _isLoaded = false;
        _isLoadFailed = false;
        _isLoadingAsset = false;

        if (isLoadWhenInit)
        {
            StartLoadAsync(true);
        }

        return UpdateLoadAsync();
    }


    public void Clear()
    {
        // Released before the fields are nulled, because the release needs assetBundleName.
        if (_isLoadFromAssetBundle)
        {
            AssetBundleManager abMgr = Singleton<AssetBundleManager>.Instance;
            abMgr.ReleaseAssetBundle(assetBundleName);
        }

        path = null;
        assetBundleName = null;
        prefabName = null;
        type = null;
        isCritical = false;
        callback = null;
        callback1 = null;
        param = null;

        _resourceRequest = null;
        _isLoadFromAssetBundle = false;
        _isLoading = false;
        _isLoaded = false;
        _isLoadFailed = false;

        _isLoadingAsset = false;

        _isLoadAssetBundleAync = false;
    }
    
    public void StartLoadAsync(bool isInit = false)
    {
        // Repeat calls are ignored; only Init or Clear resets _isLoading.
        if (_isLoading)
        {
            return;
        }
        _isLoading = true;

        AssetBundleManager abMgr = Singleton<AssetBundleManager>.Instance;
        if (abMgr.HasAssetBundle(assetBundleName))
        {
            _isLoadFromAssetBundle = true;

            _costTime = Time.realtimeSinceStartup;
            // The bundle loads asynchronously only when the request asked for it and
            // Global.OPEN_ASYNC_LOAD is on; otherwise it loads synchronously.
            if (_isLoadAssetBundleAync && Global.OPEN_ASYNC_LOAD)
            {
                abMgr.LoadAssetBundleAsync(assetBundleName);
            }
            else
            {
                abMgr.LoadAssetBundle(assetBundleName);
            }

            // A missing cache right after the load call marks the request failed, and
            // UpdateLoadAsync then reports completion at once.
            AssetBundleCache abCache = abMgr.FindAssetBundleCache(assetBundleName);
            if (abCache == null)
            {
                _isLoadFailed = true;

                if (Global.DEBUG)
                {
                    Debug.LogWarningFormat("PrefabRequest LoadAssetBundleAync Failed to load prefab {0} from asset bundle {1}!",
                        prefabName, assetBundleName);
                }
            }
            else
            {
                // A true return means the asset request began; the flag stops it from being
                // started again here or in UpdateLoadAsync.
                if (!_isLoadingAsset && abCache.LoadAssetAsync(prefabName))
                {
                    _isLoadingAsset = true;

                    UpdateLoadAsync();
                }
            }


        }
        else
        {
            _isLoadFromAssetBundle = false;

            string realPath = path + prefabName;
            _resourceRequest = Resources.LoadAsync(realPath, type);

            // A null request or asset marks the request failed, so polling ends on the next
            // UpdateLoadAsync.
            if (_resourceRequest == null || _resourceRequest.asset == null)
            {
                if (Global.DEBUG)
                {
                    Debug.LogWarningFormat(" Resources.LoadAsync Failed to load prefab:{0} path:{1} ", prefabName, realPath);
                }
                _isLoadFailed = true;

            }

        }

    }

    public bool UpdateLoadAsync()
    {
        // Returns false when loading never started, and true once it has failed or finished; both
        // of those outcomes stay latched.
        if (!_isLoading)
        {
            return false;
        }

        if (_isLoadFailed || _isLoaded)
        {
            return true;
        }

        if (_isLoadFromAssetBundle)
        {
            AssetBundleManager abMgr = Singleton<AssetBundleManager>.Instance;
            AssetBundleCache abCache = abMgr.FindAssetBundleCache(assetBundleName);

            // If the asset request could not start yet, for example while the bundle is still
            // loading, it is retried on each poll. Completion is checked only after it has
            // started.
            _isLoadFailed = abCache.IsLoadFailed;

            if (_isLoadFailed)
            {
                UnityEngine.Debug.LogWarningFormat("Failed to load prefab: {0}, load from AssetBundle: {1} assetBundleName:{2} isLoadFailed.",
                                  prefabName, _isLoadFromAssetBundle, assetBundleName);

                return true;
            }
            
            if (!_isLoadingAsset && abCache.LoadAssetAsync(prefabName))
            {
                _isLoadingAsset = true;
            }

            _isLoaded = _isLoadingAsset && abCache.IsAyncLoadFnished(prefabName, true);
            
        }
        else
        {
            _isLoaded = _resourceRequest.isDone;
        }

        return _isLoadFailed || _isLoaded;
    }

    public UnityEngine.Object FinishLoadAsync(bool isForceSync = false)
    {
        if (_isLoadFailed)
        {
            return null;
        }

        AssetBundleManager abMgr = Singleton<AssetBundleManager>.Instance;

        // If loading never started, the source is chosen by whether the bundle exists now, the
        // same test StartLoadAsync uses.
        bool isFromAssetBundle = _isLoadFromAssetBundle;
        if (!_isLoading)
        {
            isFromAssetBundle = abMgr.HasAssetBundle(this.assetBundleName);
        }

        UnityEngine.Object asset = null;
        if (isFromAssetBundle)
        {
            AssetBundleCache abCache = abMgr.FindAssetBundleCache(assetBundleName);
            if (abCache == null)
            {
                // No cache yet: the bundle and then the asset load synchronously. The flag is set
                // so that Clear releases the bundle.
                AssetBundleCache abCache1 = abMgr.LoadAssetBundle(assetBundleName);
                _isLoadFromAssetBundle = true;
                if (abCache1 != null)
                {
                        asset = abCache1.LoadAssetSync(prefabName, true);
                }
            }
            else
            {
                // A finished async asset load is taken as is. An unfinished one is completed
                // synchronously only with isForceSync; otherwise null is returned and logged in
                // debug builds.
                bool isLoaded = abCache.IsAyncLoadFnished(prefabName,false);
                if (isLoaded)
                {
                    asset = abCache.GetAssetAync(prefabName);
                }
                else if (isForceSync)
                {
                    asset = abCache.LoadAssetSync(prefabName, true);
                }
            }
        }
        else
        {
            // No ResourceRequest means loading never started, so Resources.Load fetches the asset
            // synchronously.
            if (_resourceRequest == null)
            {
                asset = Resources.Load(path + prefabName, type);
            }
            else
            {
                asset = _resourceRequest.asset;
            }


        }

        if (asset == null)
        {
            if (Global.DEBUG)
            {
                UnityEngine.Debug.LogWarningFormat("Failed to load prefab: {0}, load from AssetBundle: {1} _isLoadFromAssetBundle:{2}",
                                  prefabName, assetBundleName, _isLoadFromAssetBundle);
            }
        }

        return asset;
    }

}

public class PrefabRequestList
{
    private int     _maxAsyncLoadCount;
    private int     _loadingCount;
    private List<PrefabRequest>    _requestList = new List<PrefabRequest>();

    public PrefabRequestList(int maxAsyncLoadCount)
    {
        _maxAsyncLoadCount = maxAsyncLoadCount;
    }
    
    public int MaxAsyncLoadCount { get { return _maxAsyncLoadCount; } }
    public List<PrefabRequest> List { get { return _requestList; } }
    public int CurLoadingCount
    {
        get { return _loadingCount; }
        set { _loadingCount = value;  }
    }

    /// <summary>
    /// Releases non-critical requests to the pool, or all of them with isCancelCritical, and keeps
    /// critical ones in their order. Each released request at an index below the original loading
    /// count lowers _loadingCount. Example: five requests, a count of 3 and a critical request at
    /// index 1; releasing indices 0 and 2 leaves the count at 1, while indices 3 and 4 leave it
    /// unchanged.
    /// </summary>
    public void Clear(bool isCancelCritical = false)
    {
        if (_requestList.Count == 0)
        {
            return;
        }

        ResourceManager resMgr = Singleton<ResourceManager>.Instance;
        ObjectPool<PrefabRequest> pool = resMgr.PrefabRequestPool;
        int loadingCount = _loadingCount;
        for (int i = 0; i < _requestList.Count; ++i)
        {
            PrefabRequest request = _requestList[i];
            if (!isCancelCritical && request.isCritical)
            {
                s_tmpRequestList.Add(request);
            }
            else
            {
                if (i < loadingCount)
                {
                    _loadingCount--;
                }
                pool.Release(request);
            }
        }
        if (Global.DEBUG)
        {
            Debug.LogFormat("Clear request list, left loading request {0}, left critical request {1}.", _loadingCount, s_tmpRequestList.Count);
        }
        _requestList.Clear();
        if (s_tmpRequestList.Count > 0)
        {
            _requestList.AddRange(s_tmpRequestList);
            s_tmpRequestList.Clear();
        }
    }

    /// <summary>
    /// Shared scratch list that is emptied again after each use.
    /// </summary>
    static List<PrefabRequest> s_tmpRequestList = new List<PrefabRequest>();
}
