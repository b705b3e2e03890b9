using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CookingConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, CookingConfig> _configs;
    [SerializeField]
    private List<CookingConfig> _configList;

    public CookingConfig GetConfigById(int id)
    {
        CookingConfig config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find CookingConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, CookingConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<CookingConfig>();
        _configList.AddRange(_configs.Values);
    }
}
