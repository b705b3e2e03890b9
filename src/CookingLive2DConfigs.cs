using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CookingLive2DConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, CookingLive2DConfig> _configs;
    [SerializeField]
    private List<CookingLive2DConfig> _configList;

    public CookingLive2DConfig GetConfigById(int id)
    {
        CookingLive2DConfig config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find CookingLive2DConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, CookingLive2DConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<CookingLive2DConfig>();
        _configList.AddRange(_configs.Values);
    }
}
