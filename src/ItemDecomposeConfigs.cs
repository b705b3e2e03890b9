using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ItemDecomposeConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, ItemDecomposeConfig> _configs;
    [SerializeField]
    private List<ItemDecomposeConfig> _configList;

    public ItemDecomposeConfig GetConfigById(int id)
    {
        ItemDecomposeConfig config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find ItemDecomposeConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, ItemDecomposeConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<ItemDecomposeConfig>();
        _configList.AddRange(_configs.Values);
    }
}
