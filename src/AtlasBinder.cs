using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Use count of one atlas: the widgets (by full path) that hold it. It can be unloaded once it is
/// loaded and nothing holds it.
/// </summary>
public class AtlasBinder
{
    private string _atlasName;
    private UIAtlas _atlas;
    private HashSet<string> _userSet = new HashSet<string>();

    public AtlasBinder(string atlasName)
    {
        _atlasName = atlasName;
    }

    public bool CanUnload
    {
        get
        {
            return _atlas != null && _userSet.Count == 0;
        }
    }

    public void Acquire(UIAtlas atlas, bool isAcquire, string fullPath)
    {
        _atlas = atlas;
        if (isAcquire && !string.IsNullOrEmpty(fullPath))
        {
            _userSet.Add(fullPath);
        }
    }

    public void Release(string fullPath)
    {
        if (!string.IsNullOrEmpty(fullPath))
        {
            _userSet.Remove(fullPath);
        }
    }

    public void Unload()
    {
        if (Global.LOG)
        {
            Debug.Log("Unload atlas: " + _atlasName);
        }
        Resources.UnloadAsset(_atlas.texture);
        _atlas = null;
    }
}
