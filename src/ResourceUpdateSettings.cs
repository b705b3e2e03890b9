/*
 * Holds ResourceUpdateSetting entries as a serialized list and rebuilds an id-keyed dictionary
 * from it after deserialization, so lookups by config id skip a scan. GetConfigById returns null
 * for an unknown id and logs a warning only when DEBUG is on.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ResourceUpdateSettings : ISerializationCallbackReceiver
{
    private Dictionary<int, ResourceUpdateSetting> _configs;
    [SerializeField]
    private List<ResourceUpdateSetting> _configList;

    public ResourceUpdateSetting GetConfigById(int id)
    {
        ResourceUpdateSetting config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find ResourceUpdateSetting config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, ResourceUpdateSetting>();
        for (int i = 0; i < _configList.Count; i++)
        {
            // Dictionary.Add throws on a repeated ConfigID, so the ids in the list must be unique.
            _configs.Add(_configList[i].ConfigID, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<ResourceUpdateSetting>();
        // Rebuilds the list from the dictionary's values, whose order the dictionary does not
        // guarantee.
        _configList.AddRange(_configs.Values);
    }
}
