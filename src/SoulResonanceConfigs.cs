using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SoulResonanceConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, SoulResonanceConfig> _configs;
    [SerializeField]
    private List<SoulResonanceConfig> _configList;

    public SoulResonanceConfig GetConfigById(int id)
    {
        SoulResonanceConfig config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find SoulResonanceConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, SoulResonanceConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<SoulResonanceConfig>();
        _configList.AddRange(_configs.Values);
    }
}
