using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class StoreLevelConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, StoreLevelConfig> _configs;
    [SerializeField]
    private List<StoreLevelConfig> _configList;

    public StoreLevelConfig GetConfigById(int id)
    {
        StoreLevelConfig config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find StoreLevelConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, StoreLevelConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<StoreLevelConfig>();
        _configList.AddRange(_configs.Values);
    }
}
