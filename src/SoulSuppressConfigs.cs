/*
 * Indexes the soul suppress rows by Id once Unity has deserialized them as a list, so
 * GetConfigById is a dictionary lookup. Before serializing, the list is rebuilt from the
 * dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SoulSuppressConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, SoulSuppressConfig> _configs;
    [SerializeField]
    private List<SoulSuppressConfig> _configList;

    public SoulSuppressConfig GetConfigById(int id)
    {
        SoulSuppressConfig config = null;
        // An unknown id yields null.
        _configs.TryGetValue(id, out config);

        // The warning is logged only in debug builds; the result is null either way.
        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find SoulSuppressConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, SoulSuppressConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            // Add throws on a repeated Id, so each Id in the list must be unique.
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        // Rebuilt from the dictionary's values, so the written order follows the dictionary's
        // enumeration.
        _configList = new List<SoulSuppressConfig>();
        _configList.AddRange(_configs.Values);
    }
}
