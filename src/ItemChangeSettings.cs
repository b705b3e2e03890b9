/*
 * Keeps ItemChangeSetting rows in the list Unity serializes and, once loaded, in a dictionary
 * keyed by ConfigID. GetConfigById returns null on a miss and warns only in debug builds. Saving
 * rebuilds the list from the dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ItemChangeSettings : ISerializationCallbackReceiver
{
    private Dictionary<int, ItemChangeSetting> _configs;
    [SerializeField]
    private List<ItemChangeSetting> _configList;

    public ItemChangeSetting GetConfigById(int id)
    {
        ItemChangeSetting config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find ItemChangeSetting config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, ItemChangeSetting>();
        for (int i = 0; i < _configList.Count; i++)
        {
            // Add throws on a repeated ConfigID, so each id may appear once.
            _configs.Add(_configList[i].ConfigID, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<ItemChangeSetting>();
        _configList.AddRange(_configs.Values);
    }
}
