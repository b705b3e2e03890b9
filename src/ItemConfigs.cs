/*
 * Turns the serialized ItemConfig list into a dictionary keyed by ItemID once Unity has loaded it,
 * then serves lookups from that dictionary. Both lookups return null on a missing id; only
 * GetConfigById warns, and only in debug builds.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ItemConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, ItemConfig> _configs;
    [SerializeField]
    private List<ItemConfig> _configList;

    public ItemConfig GetConfigById(int id)
    {
        ItemConfig config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find ItemConfig config for: " + id);
        }

        return config;
    }

    /// <summary>
    /// Same lookup as GetConfigById, but a miss is never logged.
    /// </summary>
    public ItemConfig FindConfigById(int id)
    {
        ItemConfig config = null;
        _configs.TryGetValue(id, out config);
        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, ItemConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].ItemID, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<ItemConfig>();
        _configList.AddRange(_configs.Values);
    }
}
