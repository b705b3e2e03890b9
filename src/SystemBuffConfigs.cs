/*
 * System-buff rows are held by id. The serialized list is the only persisted form.
 * OnAfterDeserialize turns it into the dictionary that GetConfigById reads, and OnBeforeSerialize
 * rebuilds the list from the dictionary's values. An unknown id returns null and logs a warning
 * only in debug builds.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SystemBuffConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, SystemBuffConfig> _configs;
    [SerializeField]
    private List<SystemBuffConfig> _configList;

    public SystemBuffConfig GetConfigById(int id)
    {
        SystemBuffConfig config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find SystemBuffConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, SystemBuffConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            // A repeated Id makes Dictionary.Add throw, which stops the rebuild partway through
            // the list.
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<SystemBuffConfig>();
        _configList.AddRange(_configs.Values);
    }
}
