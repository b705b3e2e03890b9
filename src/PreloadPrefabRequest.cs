/*
 * From a base actor prefab name, the constructor derives companion texture, animation and
 * sound-list prefab names and reads the actor's resource config. The texture and animation names
 * are kept only when the resource path config knows them. PreSpawnSync then calls PreLoadPrefab
 * for the companions, for the sound group prefab when MasterAudio lacks that group, and for each
 * missile, each effect and the base prefab. It also asks ActorResourceManager to preload each
 * shared actor. At these call sites PreLoadPrefab starts an asynchronous load of the prefab's
 * asset bundle and queues no asset load.
 */
using UnityEngine;
using System.Text;
using DarkTonic.MasterAudio;
using System.Collections.Generic;

public class PreloadPrefabRequest
{
    private string _basePrefabName;
    private string _texturePrefab;
    private string _soundListPrefab;
    private string _animationPrefab;

    private ResourcePathConfig.ActorResourceConfig _resourceConfig;

    public PreloadPrefabRequest(string basePrefabName)
    {
        _basePrefabName = basePrefabName;

        ResourcePathConfig.PathConfig cfg = Singleton<ConfigManager>.Instance.ResourcePath.Path;

        // The shared builder is cleared before each use, and ToString copies each name out of it.
        StringBuilder stringBuilder = Global.defaultStringBuilder;

        stringBuilder.Clear();
        // A base name of "Hero" gives "Hero-Texture"; the name becomes empty when no path is found
        // for it.
        _texturePrefab = stringBuilder.Append(_basePrefabName).Append("-Texture").ToString();
        string path = cfg.FindPath(_texturePrefab);
        if (path == string.Empty)
        {
            _texturePrefab = string.Empty;
        }

        _resourceConfig = cfg.GetActorResourceConfig(_basePrefabName);
        // The sound-list name comes from the sound group prefab with "-Op" appended, not from the
        // base name.
        string soundPrefix= _resourceConfig.SoundGroupPrefab;
        if (soundPrefix != string.Empty)
        {
            stringBuilder.Clear();
            _soundListPrefab = stringBuilder.Append(soundPrefix).Append("-Op").ToString();
        }
        else
        {
            _soundListPrefab = string.Empty;
        }

        stringBuilder.Clear();
        string animName = stringBuilder.Append(_basePrefabName).Append("-Anim").ToString();
        path = cfg.FindPath(animName);
        _animationPrefab = path != string.Empty ? animName : string.Empty;

    }

    public void Clear()
    {
        _basePrefabName = null;
        _texturePrefab = null;
        _soundListPrefab = null;
        _animationPrefab = null;
        _resourceConfig = null;
    }

    public void PreSpawnSync()
    {
        if (!string.IsNullOrEmpty(_texturePrefab))
        {
            PreLoadPrefab(_texturePrefab);
        }

        if (!string.IsNullOrEmpty(_animationPrefab))
        {
            PreLoadPrefab(_animationPrefab);
        }

        string soundPrefix = _resourceConfig.SoundGroupPrefab;
        // Skipped when MasterAudio already has a group with this name, so an existing group is not
        // loaded again.
        if (!string.IsNullOrEmpty(soundPrefix) && !MasterAudio.SoundGroupExists(soundPrefix))
        {
            PreLoadPrefab(soundPrefix);
        }

        if (!string.IsNullOrEmpty(_soundListPrefab))
        {
            PreLoadPrefab(_soundListPrefab);
        }

        PrefabConfig prefabCfg = Singleton<PrefabConfig>.Instance;

        List<string> missileList = _resourceConfig.MissileList;

        for (int i = 0; i < missileList.Count; i++)
        {
           
            string prefabName = missileList[i];
            PreLoadPrefab(prefabName);
        }

        List<string> fxList = _resourceConfig.FxList;
        for (int i = 0; i < fxList.Count; i++)
        {
            string prefabName = fxList[i];
            PreLoadPrefab(prefabName);
        }


        PreLoadPrefab(_basePrefabName);

        List<ActorSharedResource> sharedResourceList = _resourceConfig.SharedResourceList;
        int count = sharedResourceList.Count;
        if (count > 0)
        {
            ActorResourceManager arMgr = Singleton<ActorResourceManager>.Instance;
            for (int i = 0; i < sharedResourceList.Count; ++i)
            {
                ActorSharedResource sharedResource = sharedResourceList[i];
               arMgr.PreLoadActor(sharedResource.actor);
            }
        }
    }

    private void PreLoadPrefab(string prefabName, bool isAssetAsync = false)
    {
        var resourcePathCfg = Singleton<ConfigManager>.Instance.ResourcePath.Path;
        var resPath = resourcePathCfg.GetResourcePath(prefabName);
        // A prefab with no path entry is skipped, with a warning in debug builds.
        if (resPath.name == string.Empty)
        {
            if (Global.DEBUG)
            {
                UnityEngine.Debug.LogWarningFormat("Failed to PreLoadPrefab:{0} no ResourcePathInfo", prefabName);
            }

            return;
        }

        AssetBundleManager abMgr = Singleton<AssetBundleManager>.Instance;
        var cache = abMgr.LoadAssetBundleAsync(resPath.assetBundleName);
        // With isAssetAsync, the asset itself is also queued on the bundle cache in addition to
        // the bundle load.
        if (isAssetAsync)
        {
            cache.AddPreloadAssetAsync(prefabName);
        }
    }
}
