/*
 * Lookup of soul ability rows keyed by ID: OnAfterDeserialize builds the dictionary from the
 * serialized list, and OnBeforeSerialize rebuilds the list from the dictionary's values.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SoulAbilityConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, SoulAbilityConfig> _configs;
    [SerializeField]
    private List<SoulAbilityConfig> _configList;

    public SoulAbilityConfig GetConfigById(int id)
    {
        SoulAbilityConfig config = null;
        _configs.TryGetValue(id, out config);

        // An unknown id returns null, with a warning only in debug builds.
        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find SoulAbilityConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, SoulAbilityConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            // A duplicate ID makes Add throw during loading.
            _configs.Add(_configList[i].ID, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<SoulAbilityConfig>();
        _configList.AddRange(_configs.Values);
    }
}
