using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class DeathPowerSettings : ISerializationCallbackReceiver
{
    private Dictionary<int, DeathPowerSetting> _configs;
    [SerializeField]
    private List<DeathPowerSetting> _configList;

    public DeathPowerSetting GetConfigById(int id)
    {
        DeathPowerSetting config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find DeathPowerSetting config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, DeathPowerSetting>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].ConfigID, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<DeathPowerSetting>();
        _configList.AddRange(_configs.Values);
    }
}
