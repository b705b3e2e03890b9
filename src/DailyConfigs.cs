using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class DailyConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, DailyConfig> _configs;
    [SerializeField]
    private List<DailyConfig> _configList;

    public DailyConfig GetConfigById(int id)
    {
        DailyConfig config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find DailyConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, DailyConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<DailyConfig>();
        _configList.AddRange(_configs.Values);
    }
}
