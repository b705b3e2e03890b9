/*
 * Lets discovery settings rows be looked up by ConfigID. OnAfterDeserialize builds the _configs
 * dictionary from Unity's _configList, and GetConfigById reads from it. OnBeforeSerialize copies
 * the values back.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class DiscoverySettings : ISerializationCallbackReceiver
{
    private Dictionary<int, DiscoverySetting> _configs;
    [SerializeField]
    private List<DiscoverySetting> _configList;

    public DiscoverySetting GetConfigById(int id)
    {
        DiscoverySetting config = null;
        // Returns null for an unknown id; the warning is logged only in debug.
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find DiscoverySetting config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, DiscoverySetting>();
        for (int i = 0; i < _configList.Count; i++)
        {
            // Keyed by ConfigID; a repeated ConfigID makes Dictionary.Add throw.
            _configs.Add(_configList[i].ConfigID, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<DiscoverySetting>();
        _configList.AddRange(_configs.Values);
    }
}
