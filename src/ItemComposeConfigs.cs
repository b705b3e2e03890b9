/*
 * Indexes ItemComposeConfig rows by Id after Unity deserializes the list, so GetConfigById is one
 * dictionary lookup; a miss returns null and warns in debug builds. Before serializing, the list
 * is replaced by the dictionary's values.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ItemComposeConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, ItemComposeConfig> _configs;
    [SerializeField]
    private List<ItemComposeConfig> _configList;

    public ItemComposeConfig GetConfigById(int id)
    {
        ItemComposeConfig config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find ItemComposeConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, ItemComposeConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            // A repeated Id makes Add throw, which stops the index from being built.
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<ItemComposeConfig>();
        _configList.AddRange(_configs.Values);
    }
}
