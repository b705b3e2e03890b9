using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class DailySettings : ISerializationCallbackReceiver
{
    private Dictionary<int, DailySetting> _configs;
    [SerializeField]
    private List<DailySetting> _configList;

    public DailySetting GetConfigById(int id)
    {
        DailySetting config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find DailySetting config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, DailySetting>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].ConfigID, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<DailySetting>();
        _configList.AddRange(_configs.Values);
    }
}
