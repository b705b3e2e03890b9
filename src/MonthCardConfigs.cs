using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MonthCardConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, MonthCardConfig> _configs;
    [SerializeField]
    private List<MonthCardConfig> _configList;

    public MonthCardConfig GetConfigById(int id)
    {
        MonthCardConfig config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find MonthCardConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, MonthCardConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<MonthCardConfig>();
        _configList.AddRange(_configs.Values);
    }
}
