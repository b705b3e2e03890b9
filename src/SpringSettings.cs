/*
 * Indexes the spring settings rows by ConfigID once Unity has deserialized them as a list, so
 * GetConfigById is a dictionary lookup. Before serializing, the list is rebuilt from the
 * dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SpringSettings : ISerializationCallbackReceiver
{
    private Dictionary<int, SpringSetting> _configs;
    [SerializeField]
    private List<SpringSetting> _configList;

    public SpringSetting GetConfigById(int id)
    {
        SpringSetting config = null;
        // An unknown id yields null, and debug builds also log a warning.
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find SpringSetting config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, SpringSetting>();
        for (int i = 0; i < _configList.Count; i++)
        {
            // These rows are keyed by ConfigID. A repeated ConfigID makes Add throw.
            _configs.Add(_configList[i].ConfigID, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        // Rebuilt from the dictionary's values.
        _configList = new List<SpringSetting>();
        _configList.AddRange(_configs.Values);
    }
}
