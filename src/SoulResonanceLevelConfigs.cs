using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SoulResonanceLevelConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, SoulResonanceLevelConfig> _configs;
    [SerializeField]
    private List<SoulResonanceLevelConfig> _configList;

    public SoulResonanceLevelConfig GetConfigById(int id)
    {
        SoulResonanceLevelConfig config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find SoulResonanceLevelConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, SoulResonanceLevelConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<SoulResonanceLevelConfig>();
        _configList.AddRange(_configs.Values);
    }
}
