using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SoulResonanceGroupConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, SoulResonanceGroupConfig> _configs;
    [SerializeField]
    private List<SoulResonanceGroupConfig> _configList;

    public SoulResonanceGroupConfig GetConfigById(int id)
    {
        SoulResonanceGroupConfig config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find SoulResonanceGroupConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, SoulResonanceGroupConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<SoulResonanceGroupConfig>();
        _configList.AddRange(_configs.Values);
    }
}
