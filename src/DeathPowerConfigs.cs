using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class DeathPowerConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, DeathPowerConfig> _configs;
    [SerializeField]
    private List<DeathPowerConfig> _configList;

    public DeathPowerConfig GetConfigById(int id)
    {
        DeathPowerConfig config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find DeathPowerConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, DeathPowerConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<DeathPowerConfig>();
        _configList.AddRange(_configs.Values);
    }
}
