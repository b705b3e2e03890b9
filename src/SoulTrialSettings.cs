/*
 * Indexes the soul trial settings rows by ConfigID once Unity has deserialized them as a list, so
 * GetConfigById is a dictionary lookup. Before serializing, the list is rebuilt from the
 * dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SoulTrialSettings : ISerializationCallbackReceiver
{
    private Dictionary<int, SoulTrialSetting> _configs;
    [SerializeField]
    private List<SoulTrialSetting> _configList;

    public SoulTrialSetting GetConfigById(int id)
    {
        SoulTrialSetting config = null;
        // An unknown id yields null, and debug builds also log a warning.
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find SoulTrialSetting config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, SoulTrialSetting>();
        for (int i = 0; i < _configList.Count; i++)
        {
            // These rows are keyed by ConfigID, not Id. Add throws if a ConfigID repeats.
            _configs.Add(_configList[i].ConfigID, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        // Rebuilt from the dictionary's values.
        _configList = new List<SoulTrialSetting>();
        _configList.AddRange(_configs.Values);
    }
}
