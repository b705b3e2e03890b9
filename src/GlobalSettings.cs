/*
 * Holds the serialized GlobalSetting rows and indexes them by ConfigID once Unity has deserialized
 * them, so GetConfigById is a dictionary lookup. An unknown id returns null, with a warning only
 * in debug builds. Before serializing, the list is rebuilt from the dictionary's values.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GlobalSettings : ISerializationCallbackReceiver
{
    private Dictionary<int, GlobalSetting> _configs;
    [SerializeField]
    private List<GlobalSetting> _configList;

    public GlobalSetting GetConfigById(int id)
    {
        GlobalSetting config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find GlobalSetting config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, GlobalSetting>();
        for (int i = 0; i < _configList.Count; i++)
        {
            // Dictionary.Add throws on a repeated ConfigID, so each row needs its own id.
            _configs.Add(_configList[i].ConfigID, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<GlobalSetting>();
        _configList.AddRange(_configs.Values);
    }
}
