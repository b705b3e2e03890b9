/*
 * Indexes the spring character rows by Id once Unity has deserialized them as a list, so
 * GetConfigById is a dictionary lookup. Before serializing, the list is rebuilt from the
 * dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SpringCharacterConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, SpringCharacterConfig> _configs;
    [SerializeField]
    private List<SpringCharacterConfig> _configList;

    public SpringCharacterConfig GetConfigById(int id)
    {
        SpringCharacterConfig config = null;
        // An unknown id yields null.
        _configs.TryGetValue(id, out config);

        // Only debug builds log the missing id; release builds return null silently.
        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find SpringCharacterConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, SpringCharacterConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            // Add throws on a repeated Id, so each Id in the list must be unique.
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        // Rebuilt from the dictionary's values, in its enumeration order.
        _configList = new List<SpringCharacterConfig>();
        _configList.AddRange(_configs.Values);
    }
}
