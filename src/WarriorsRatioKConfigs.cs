using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class WarriorsRatioKConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, WarriorsRatioKConfig> _configs;
    [SerializeField]
    private List<WarriorsRatioKConfig> _configList;

    public WarriorsRatioKConfig GetConfigById(int id)
    {
        WarriorsRatioKConfig config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find WarriorsRatioKConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, WarriorsRatioKConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<WarriorsRatioKConfig>();
        _configList.AddRange(_configs.Values);
    }
}
