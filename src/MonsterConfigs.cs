/*
 * Keeps monster configs as a serialized list and as a dictionary by Id that OnAfterDeserialize
 * rebuilds. GetConfigById reads from the dictionary and returns null for an absent id, with a
 * warning when the debug flag is set.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MonsterConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, MonsterConfig> _configs;
    [SerializeField]
    private List<MonsterConfig> _configList;

    public MonsterConfig GetConfigById(int id)
    {
        MonsterConfig config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find MonsterConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, MonsterConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            // Keyed by Id rather than ConfigID; a repeated Id makes Add throw.
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<MonsterConfig>();
        _configList.AddRange(_configs.Values);
    }
}
