/*
 * Tracks atlas usage by name and unloads atlases that their binders report as unloadable, and
 * separately collects textures registered for a bulk unload. Acquire creates an AtlasBinder for a
 * name on first use, and Release forwards only to a binder that already exists. The first
 * UnloadAll call registers a repeating timer whose Tick calls UnloadAll again. OnDestroy cancels
 * that timer. Atlas methods do nothing when Global.isEnableAtlasUnloader is false.
 */
using System.Collections.Generic;
using UnityEngine;

public class AtlasUnloaderManager : Singleton<AtlasUnloaderManager>
{
    private Dictionary<string, AtlasBinder> _unloaderDic = new Dictionary<string, AtlasBinder>();
    private Dictionary<string, Texture> _tk2dTextureList = new Dictionary<string, Texture>();
    private TimerEvent _timerEvent;
    
    /// <summary>
    /// 注册tk2dTexture
    /// </summary>
    public void RegisterTk2dTexture(Texture texture)
    {
        if (texture == null)
        {
            return;
        }
        
        string key = texture.name;
        // Textures are keyed by name; a second texture with the same name is ignored, and the
        // first one is kept.
        if (_tk2dTextureList.ContainsKey(key))
        {
            return;
        }
        _tk2dTextureList.Add(key, texture);
    }

    /// <summary>
    /// 卸载Tk2dTexture
    /// </summary>
    public void UnloadTk2dTexture()
    {
        foreach(KeyValuePair<string, Texture> kvp in _tk2dTextureList)
        {
            Texture texture = kvp.Value;
            // Null entries are skipped. The list is cleared afterwards, so each registered texture
            // is unloaded at most once.
            if (texture != null)
            {
                Resources.UnloadAsset(texture);
            }
        }
        _tk2dTextureList.Clear();
    }
  

    protected override void Awake()
    {
        base.Awake();
    }
    protected override void OnDestroy()
    {
        // The timer is cancelled so Tick does not run after this manager is destroyed.
        if (_timerEvent != null)
        {
            _timerEvent.Cancel();
            _timerEvent = null;
        }
        base.OnDestroy();
    }

    private void Tick()
    {
        UnloadAll();
    }

    // 获取Atlas，这里有一部分Atlas会被排除
    public bool Acquire(string atlasName, bool isAcquire = true, UIAtlas atlas = null, string fullPath = null)
    {
        // Returns false when disabled or when the name is ignored; otherwise it returns true after
        // forwarding to the name's binder.
        if (!Global.isEnableAtlasUnloader)
        {
            return false;
        }

        if (IsIglore(atlasName))
        {
            return false;
        }

        AtlasBinder unloader = null;
        if (!_unloaderDic.TryGetValue(atlasName, out unloader))
        {
            unloader = new AtlasBinder(atlasName);
            _unloaderDic.Add(atlasName, unloader);
        }

        if (unloader != null)
        {
            unloader.Acquire(atlas, isAcquire, fullPath);
        }
        return true;
    }

    /// <summary>
    /// Returns false for a name that was never acquired, because no binder is created here.
    /// </summary>
    public bool Release(string atlasName, string fullPath = null)
    {
        if (!Global.isEnableAtlasUnloader)
        {
            return false;
        }

        string realAltasName = atlasName;

        if (IsIglore(realAltasName))
        {
            return false;
        }
        AtlasBinder unloader = null;
        if (_unloaderDic.TryGetValue(realAltasName, out unloader))
        {
            unloader.Release(fullPath);
            return true;
        }
        return false;
    }

    // 定时卸载所有的Atlas
    public void UnloadAll()
    {
        if (!Global.isEnableAtlasUnloader)
        {
            return;
        }

        // The timer is created only once; after that, each Tick re-enters this method and skips
        // this step.
        if (_timerEvent == null)
        {
            _timerEvent = Singleton<TimerEventMgr>.Instance.Add(0f, Tick, 0, 3f, TimeType.Unscaled);
        }

        // 卸载掉可卸载的Atlas
        foreach (KeyValuePair<string, AtlasBinder> kvp in _unloaderDic)
        {
            string atlasName = kvp.Key;
            // Ignored atlases are never unloaded, even if a binder exists for them.
            if (IsIglore(atlasName, true))
            {
                continue;
            }
            AtlasBinder atlasBinder = kvp.Value;
            if (atlasBinder.CanUnload)
            {
                kvp.Value.Unload();
            }
        }
    }

    // not unload
    private static bool IsIglore(string atlasName, bool isUnload = false)
    {
        // isUnload does not affect the result; any name containing either substring is excluded
        // from both tracking and unloading.
        if (atlasName.Contains("LoadingUI") || atlasName.Contains("Combo Number"))
        {
            return true;
        }
        return false;
    }

    public static bool IsImmediateUnload(string atlasName)
    {
        if (atlasName.Contains("LoginBackUI") || atlasName.Contains("LoginUI"))
        {
            return true;
        }
        return false;
    }
}
