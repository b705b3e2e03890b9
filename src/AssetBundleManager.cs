/*
 * Loads the asset bundles named in the bundle table from the persistent data folder and keeps one
 * AssetBundleCache per name in a dictionary. Both sync and async loads register their cache first
 * through GetOrCreateCache. A failed load calls OnLoadFailed, which removes the cache so that the
 * next request starts over.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The asset bundles the bundle table lists: each loaded one is kept in an AssetBundleCache.
/// Without a bundle table there are no bundles, and everything loads from Resources.
/// </summary>
public class AssetBundleManager : Singleton<AssetBundleManager>
{
    public const string ASSET_BUNDLE_CONFIG = "AssetBundleConfig";
    public const string ASSET_BUNDLE_FOLDER = "AssetBundles/";

    private AssetBundleConfig _assetBundleConfig;
    private Dictionary<string, AssetBundleCache> _cacheDict = new Dictionary<string, AssetBundleCache>();

    protected override void Awake()
    {
        base.Awake();
        _assetBundleConfig = Resources.Load<AssetBundleConfig>(ASSET_BUNDLE_CONFIG);
    }

    public bool HasAssetBundle(string assetBundleName)
    {
        // False for an empty name, or when no bundle table was found in Resources.
        return !string.IsNullOrEmpty(assetBundleName) && _assetBundleConfig != null
            && _assetBundleConfig.HasAssetBundleInfo(assetBundleName);
    }

    public string GetAssetBundleFullPath(string assetBundleName)
    {
        return ResourceManager.PersistentDataPath + ASSET_BUNDLE_FOLDER + assetBundleName;
    }

    public AssetBundleCache FindAssetBundleCache(string assetBundleName)
    {
        AssetBundleCache cache;
        _cacheDict.TryGetValue(assetBundleName, out cache);
        return cache;
    }

    /// <summary>
    /// Null when the bundle cannot be loaded.
    /// </summary>
    public AssetBundleCache LoadAssetBundle(string assetBundleName)
    {
        AssetBundleCache cache = GetOrCreateCache(assetBundleName);
        // A cache whose load has finished is returned as it is; otherwise it loads synchronously
        // here.
        if (!cache.IsLoadFinished)
        {
            cache.LoadAssetBundle(assetBundleName, false, OnLoadFailed, null);
        }
        // Looked up again instead of returning cache, so a name that OnLoadFailed has removed
        // gives null.
        return FindAssetBundleCache(assetBundleName);
    }

    public AssetBundleCache LoadAssetBundleAsync(string assetBundleName)
    {
        AssetBundleCache cache = FindAssetBundleCache(assetBundleName);
        // Only a name with no cache starts a coroutine, so a load that is already running is not
        // started a second time.
        if (cache == null)
        {
            cache = GetOrCreateCache(assetBundleName);
            StartCoroutine(cache.LoadAssetBundleAsync(assetBundleName, false, OnLoadFailed, null));
        }
        return FindAssetBundleCache(assetBundleName);
    }

    public void ReleaseAssetBundle(string assetBundleName)
    {
        AssetBundleCache cache = FindAssetBundleCache(assetBundleName);
        if (cache != null)
        {
            // Releasing leaves the cache in the dictionary under its name.
            cache.Release();
        }
    }

    private AssetBundleCache GetOrCreateCache(string assetBundleName)
    {
        AssetBundleCache cache = FindAssetBundleCache(assetBundleName);
        if (cache == null)
        {
            cache = new AssetBundleCache();
            cache.Init(assetBundleName, false, new Dictionary<string, int>());
            // Registered before the load starts, so FindAssetBundleCache sees the cache while it
            // is still loading.
            _cacheDict.Add(assetBundleName, cache);
        }
        return cache;
    }

    private void OnLoadFailed(string assetBundleName)
    {
        _cacheDict.Remove(assetBundleName);
    }
}
