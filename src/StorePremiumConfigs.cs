using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class StorePremiumConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, StorePremiumConfig> _configs;
    [SerializeField]
    private List<StorePremiumConfig> _configList;

    public StorePremiumConfig GetConfigById(int id)
    {
        StorePremiumConfig config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find StorePremiumConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, StorePremiumConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<StorePremiumConfig>();
        _configList.AddRange(_configs.Values);
    }
}
