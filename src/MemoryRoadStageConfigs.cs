using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MemoryRoadStageConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, MemoryRoadStageConfig> _configs;
    [SerializeField]
    private List<MemoryRoadStageConfig> _configList;

    public MemoryRoadStageConfig GetConfigById(int id)
    {
        MemoryRoadStageConfig config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find MemoryRoadStageConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, MemoryRoadStageConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<MemoryRoadStageConfig>();
        _configList.AddRange(_configs.Values);
    }
}
