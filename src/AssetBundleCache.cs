/*
 * Wraps one AssetBundle together with its load state, its dependency names, a table of per-asset
 * async requests and a use count. The bundle opens through LoadAssetBundleAsync, a coroutine, or
 * through synchronous LoadAssetBundle. Both end in LoadOver, which builds the request table, marks
 * the bundle finished, takes the first reference and replays queued preloads, or in LoadFailed,
 * which marks failure and calls the failure callback. LoadAssetSync reuses a finished async
 * request when there is one and otherwise loads directly. Acquire and Release keep the count and
 * the last release time that IsExpired checks, and Unload resets the object for reuse.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AssetBundleCache
{
    /// <summary>
    /// Seconds of unscaled time a non-resident bundle with no users must stay idle after its last
    /// Release before IsExpired reports true.
    /// </summary>
    private const float UNUSED_WAIT = 5.0f;

	private AssetBundle _assetBundle;
	private bool _isResident;
	private float _lastUsedTime;
	private int _usedCount;
    private List<string> _dependencyList = new List<string>();

	private bool _isLoadFinished;
	private bool _isLoadFailed;
	private bool _isAyncLoading;
	/// <summary>
	/// Null until LoadOver runs and set back to null by Unload, so every reader checks
	/// _isLoadFinished before touching it.
	/// </summary>
	private Dictionary<string, AssetBundleRequest> _allAssetBundleRequestDic;
	private Callback<string> _loadFailedCallBack;
	private Callback<AssetBundleCache> _loadFnishedCallBack;
	private string _assetBundleName = string.Empty;

	private List<string> _preloadAssetList = new List<string>();

	public AssetBundleCache()
	{

	}

	public AssetBundleCache(AssetBundle assetBundle, bool isResident, string assetBundleName)
	{
		_assetBundle = assetBundle;
		_isResident = isResident;
		_lastUsedTime = 0.0f;
		_usedCount = 0;
		_assetBundleName = assetBundleName;
	}

    public bool IsLoadFinished { get { return _isLoadFinished; } }
    public bool IsLoadFailed { get { return _isLoadFailed; } }
    public string AssetBundleName { get { return _assetBundleName; } }

	public void Init(string assetBundleName, bool isResident, Dictionary<string, int> checkloop)
	{
        _assetBundleName = assetBundleName;
        _isResident = isResident;
        _lastUsedTime = 0.0f;
        _usedCount = 0;
        _isLoadFinished = false;
        _isLoadFailed = false;
        _dependencyList.Clear();
        // Keys are unique, so at most one entry, this bundle's own name, is removed, which keeps a
        // bundle from waiting on itself.
        _dependencyList.AddRange(checkloop.Keys);
        for(int i = 0; i< _dependencyList.Count; i++)
        {
            var name = _dependencyList[i];
            if(name == _assetBundleName)
            {
                _dependencyList.RemoveAt(i);
                break;
            }
        }
	}

	/// <summary>
	/// Recorded even when the request cannot start yet; LoadOver replays the list once the bundle
	/// has loaded, by either loader.
	/// </summary>
	public void AddPreloadAssetAsync(string prefabName)
	{
		if(_preloadAssetList.Contains(prefabName))
		{
			return;
		}
		LoadAssetAsync(prefabName);
		_preloadAssetList.Add(prefabName);
	}

	public IEnumerator LoadAssetBundleAsync(string assetBundleName, bool isResident,
        Callback<string> loadFailedCallBack,
        Callback<AssetBundleCache> loadFnishedCallBack)
	{
        // Callbacks and the busy flag are set before the first yield, so LoadOver or LoadFailed
        // can reach the callbacks and LoadAssetBundle ignores sync loads in the meantime.
        _loadFnishedCallBack = loadFnishedCallBack;
        _loadFailedCallBack = loadFailedCallBack;
        _isResident = true;
		_lastUsedTime = 0.0f;
		_usedCount = 0; 
		_assetBundleName = assetBundleName;
		_isAyncLoading = true;
        string fullPath = AssetBundleManager.Instance.GetAssetBundleFullPath(_assetBundleName);
        AssetBundleCreateRequest bundleLoadRequest = AssetBundle.LoadFromFileAsync(fullPath);
        yield return bundleLoadRequest;

        AssetBundle myLoadedAssetBundle = bundleLoadRequest.assetBundle;
        if (myLoadedAssetBundle == null)
        {
            //错误。。。
            LoadFailed();
            yield break;
        }
		_assetBundle = myLoadedAssetBundle;
		LoadOver(true);
	}

    /// <summary>
    /// Dependencies the manager has no cache for are skipped, and a failed dependency counts as
    /// done, so this only waits on caches that are still loading.
    /// </summary>
    public bool IsDependencyListLoadFinish()
    {
		AssetBundleManager manager = AssetBundleManager.Instance;
        for (int i = 0; i < _dependencyList.Count; i++)
        {
            var cache = manager.FindAssetBundleCache(_dependencyList[i]);
            if (cache == null)
                continue;
            if (!cache.IsLoadFinished && !cache.IsLoadFailed)
                return false;
        }
        return true;
    }

	public bool IsAyncLoadFnished(string prefabName, bool checkDependency = false)
	{
		if(_isLoadFailed)
		{
			return false;
		}
		if(!_isLoadFinished)
		{
			return false;
		}
		// IsDependencyListLoadFinish runs first, so the dependency scan happens even when
		// checkDependency is false.
		if( !IsDependencyListLoadFinish() && checkDependency)
		{
			return false;
		}
		if(!_allAssetBundleRequestDic.ContainsKey(prefabName))
		{
			return false;
		}
		AssetBundleRequest assetBundleRequest = null;
		if(_allAssetBundleRequestDic.TryGetValue(prefabName, out assetBundleRequest))
		{
			return assetBundleRequest.isDone;
		}
		if(Global.DEBUG) 
		{
			Debug.LogWarningFormat("Failed to find assetBundleRequest:{0}", prefabName);
		}
		return false;
	}

    /// <summary>
    /// Returns true without a new request when the name is already queued, so repeated calls share
    /// one AssetBundleRequest. It returns false before the bundle finishes or after it fails.
    /// </summary>
    public bool LoadAssetAsync(string prefabName)
    {
        if (_isLoadFailed)
        {
			return false;
        }
        if (!_isLoadFinished)
        {
			return false;
        }
		if(_allAssetBundleRequestDic.ContainsKey(prefabName))
		{
			return true;
		}
		AssetBundleRequest assetBundleRequest = _assetBundle.LoadAssetAsync(prefabName);
		if(assetBundleRequest == null)
		{
			if (Global.DEBUG)
			{
				Debug.LogWarningFormat("LoadAssetAsync failed:{0} assetBundleName:{1}", prefabName,_assetBundleName);
			}
			return false;
		}
		_allAssetBundleRequestDic.Add(prefabName, assetBundleRequest);
        return true;
    }

	public UnityEngine.Object GetAssetAync(string prefabName)
	{
		if(_isLoadFailed)
		{
			if (Global.DEBUG)
			{
				Debug.LogWarningFormat("GetAssetAync Failed isLoadFailed:{0}", prefabName);
			}
			return null;
		}
		if(!_isLoadFinished)
		{
			if (Global.DEBUG)
			{
				Debug.LogWarningFormat("GetAssetAync Failed not loadFinished:{0}", prefabName);
			}
			return null;
		}
		
		AssetBundleRequest assetBundleRequest = null;
		if(_allAssetBundleRequestDic.TryGetValue(prefabName, out assetBundleRequest))
		{
			// A pending request gives null, and so does an exception thrown while reading its
			// asset; only the exception is logged outside debug builds.
			bool isDone = assetBundleRequest.isDone;
			if(!isDone)
			{
				if (Global.DEBUG)
				{
					Debug.LogWarningFormat("GetAssetAync Failed to find assetBundleRequest:{0} not load Finish", prefabName);
				}
			}
			{
				UnityEngine.Object asset = null;
				if(isDone)
				{
					try
					{
						asset = assetBundleRequest.asset;
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("GetAssetAync prefabName :{0} asset in assetBundle:{1} err {2}", prefabName, _assetBundleName, e.ToString());
					}
				}
				return asset;
			}
		}
		if (Global.DEBUG)
		{
			Debug.LogWarningFormat("GetAssetAync Failed to find assetBundleRequest:{0}", prefabName);
		}
		return null;
	}

	/// <summary>
	/// If an async bundle load is still running, LoadAssetBundle returns early, _isLoadFinished
	/// stays false, and this returns null. Otherwise it reuses a finished async request, or loads
	/// directly and queues an async request so later calls take the request path.
	/// </summary>
	public UnityEngine.Object LoadAssetSync(string prefabName, bool isAddAyncTask = true)
	{
		if(_isLoadFailed)
		{
			return null;
		}
		if(!_isLoadFinished)
		{
			LoadAssetBundle(_assetBundleName, _isResident, _loadFailedCallBack, _loadFnishedCallBack);
		}
		UnityEngine.Object asset = null;
		if(_isLoadFinished)
		{
            if (IsAyncLoadFnished(prefabName, false))
            {
                asset = GetAssetAync(prefabName);
            }
            else
            {
                asset = _assetBundle.LoadAsset(prefabName);
                if (isAddAyncTask)
                {
                    LoadAssetAsync(prefabName);
                }
            }

			if(asset == null)
			{
				if (Global.DEBUG)
				{
					Debug.LogWarningFormat("LoadAssetSync prefabName :{0} failed asset not in assetBundle:{1}", prefabName, _assetBundleName);
				}
			}
		}
		return asset;
	}

	/// <summary>
	/// Same path as the untyped overload but typed. The result goes through "as T", so an asset of
	/// another type gives null, and no warning is logged on a miss.
	/// </summary>
	public T LoadAssetSync<T>(string prefabName, bool isAddAyncTask = true) where T : UnityEngine.Object
	{
		if(_isLoadFailed)
		{
			return null;
		}
		if(!_isLoadFinished)
		{
			LoadAssetBundle(_assetBundleName, _isResident, _loadFailedCallBack, _loadFnishedCallBack);
		}
		UnityEngine.Object asset = null;
		if(_isLoadFinished)
		{
			if(IsAyncLoadFnished(prefabName, false))
			{
				asset = GetAssetAync(prefabName);
			}
			else
			{
				asset = _assetBundle.LoadAsset(prefabName, typeof(T));
				if(isAddAyncTask)
				{
					LoadAssetAsync(prefabName);
				}
			}
		}
		return asset as T;
	}

	public void LoadAssetBundle(string assetBundleName, bool isResident, 
        Callback<string> loadFailedCallBack, 
        Callback<AssetBundleCache> loadFnishedCallBack)
	{
		if(_isAyncLoading)
		{
            if (Global.DEBUG)
            {
				Debug.LogWarningFormat("isAyncLoading iglore LoadAssetBundleSync:{0}", assetBundleName);
			}
			return;
		}
        _loadFnishedCallBack = loadFnishedCallBack;
        _loadFailedCallBack = loadFailedCallBack;
        _isResident = true;
        _lastUsedTime = 0.0f;
        _usedCount = 0;
        _assetBundleName = assetBundleName;

        string fullPath = AssetBundleManager.Instance.GetAssetBundleFullPath(_assetBundleName);
        // LoadFromFile returns null when the file is missing or unreadable, which routes to
        // LoadFailed.
        _assetBundle = AssetBundle.LoadFromFile(fullPath);
        if (_assetBundle != null)
        {
            LoadOver(true);
        }
        else
        {
            //错误。。。
            LoadFailed();
            return;
        }

	}

	private void LoadOver(bool isSync)
	{
		// The guard keeps a second completion from rebuilding the request table or taking a second
		// reference.
		if(_isLoadFinished) 
		{
			return;
		}
		_allAssetBundleRequestDic = new Dictionary<string, AssetBundleRequest>();
		_isLoadFinished = true;
		//加了ab之后用的时候要加引用计数，不用的时候要移除引用计数。
		Acquire(); //finish之后acquire
		LoadAllAsset(isSync);
		_isAyncLoading = false;
		if(isSync)
		{
			// Both loaders pass true, so queued preloads are replayed whichever loader opened the
			// bundle.
			for(int i = 0; i < _preloadAssetList.Count; i++) 
			{
				LoadAssetAsync(_preloadAssetList[i]);
			}
		}
		if(_loadFnishedCallBack != null) 
		{
			_loadFnishedCallBack(this);
		}
	}

	private void LoadFailed()
	{
		if(_isLoadFailed)
		{
			return;
		}
		if(Global.DEBUG) 
		{
			Debug.LogWarningFormat("AssetBundleCache LoadFailed:{0}", _assetBundleName);
		}
		_isLoadFailed = true;
		_isAyncLoading = false;
		if(_loadFailedCallBack != null) 
		{
			_loadFailedCallBack(_assetBundleName);
		}
	}

	public void Acquire()
	{
		if(!_isLoadFinished) 
		{
			return;
		}
		_usedCount++;
	}

	/// <summary>
	/// There is no lower bound, so unmatched calls drive the count below zero. Example: count 1
	/// becomes 0 and stamps the time, and IsExpired can turn true 5 seconds later.
	/// </summary>
	public void Release()
	{
		_usedCount--;
		if (_usedCount <= 0)
		{
			_lastUsedTime = Time.unscaledTime;
		}
	}

	public void Unload()
	{
		_isLoadFinished = false;
		_isLoadFailed = false;
		_assetBundleName = string.Empty;
		_isAyncLoading = false;
		if(_assetBundle != null) 
		{
            // Passing false keeps assets already taken from the bundle alive. The use count and
            // resident flag are left as they are until Init resets them.
            _assetBundle.Unload(false);    
			_assetBundle = null;
		}
		if(_allAssetBundleRequestDic != null) 
		{
			_allAssetBundleRequestDic.Clear();
			_allAssetBundleRequestDic = null;
		}

		_loadFnishedCallBack = null;
		_loadFailedCallBack = null;
        _dependencyList.Clear();
		_preloadAssetList.Clear();
	}

	public void LoadAllAsset(bool isSync)
	{
		if(isSync) 
		{
			// 同步方式不支持这种全部读取的方式。让需要的按需加载
			return;
		}
	}

    public AssetBundle AssetBundle
    {
        get { return _assetBundle; }
    }

    public bool IsResident
	{
		get { return _isResident; }
	}

	public bool IsExpired
	{
		get
		{
			// All four must hold: not resident, no users, more than UNUSED_WAIT seconds idle, and
			// loading ended one way or the other, so a bundle still loading never expires.
			bool isExpired = !IsResident && _usedCount <= 0 && (Time.unscaledTime - _lastUsedTime) > UNUSED_WAIT && IsLoadFinishedOrLoadFailed;
			return isExpired;
		}
	}

	public bool IsLoadFinishedOrLoadFailed
	{
		get { return _isLoadFailed || _isLoadFinished; }
	}

	public bool IsUsed
	{
		get { return _usedCount > 0; }
	}
}
