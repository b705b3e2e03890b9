/*
 * Store-type rows are looked up by id. Unity serializes only the list, and OnAfterDeserialize
 * rebuilds the dictionary from it on each load, so GetConfigById needs that callback to have run
 * first. OnBeforeSerialize writes the list back from the dictionary's values.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class StoreTypeConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, StoreTypeConfig> _configs;
    [SerializeField]
    private List<StoreTypeConfig> _configList;

    public StoreTypeConfig GetConfigById(int id)
    {
        StoreTypeConfig config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find StoreTypeConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, StoreTypeConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            // Dictionary.Add throws on a repeated key, so every row in the list needs a distinct
            // Id or the load fails.
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<StoreTypeConfig>();
        _configList.AddRange(_configs.Values);
    }
}
