using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MemoryRoadRewardConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, MemoryRoadRewardConfig> _configs;
    [SerializeField]
    private List<MemoryRoadRewardConfig> _configList;

    public MemoryRoadRewardConfig GetConfigById(int id)
    {
        MemoryRoadRewardConfig config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find MemoryRoadRewardConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, MemoryRoadRewardConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<MemoryRoadRewardConfig>();
        _configList.AddRange(_configs.Values);
    }
}
