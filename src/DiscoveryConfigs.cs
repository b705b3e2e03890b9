/*
 * Lets discovery rows be looked up by Id. OnAfterDeserialize turns Unity's _configList into the
 * _configs dictionary used by GetConfigById. OnBeforeSerialize rebuilds the list from the
 * dictionary's values.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class DiscoveryConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, DiscoveryConfig> _configs;
    [SerializeField]
    private List<DiscoveryConfig> _configList;

    public DiscoveryConfig GetConfigById(int id)
    {
        DiscoveryConfig config = null;
        // An unknown id returns null; in debug builds it also logs a warning.
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find DiscoveryConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, DiscoveryConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            // Ids must be unique, because Dictionary.Add throws on a duplicate key.
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<DiscoveryConfig>();
        _configList.AddRange(_configs.Values);
    }
}
