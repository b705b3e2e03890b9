/*
 * Holds the VIP level rows that Unity deserializes into _configList. OnAfterDeserialize indexes
 * them by Id for GetConfigById.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class VipLevelConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, VipLevelConfig> _configs;
    [SerializeField]
    private List<VipLevelConfig> _configList;

    /// <summary>
    /// Returns null for an unknown id, and logs a warning only in debug builds.
    /// </summary>
    public VipLevelConfig GetConfigById(int id)
    {
        VipLevelConfig config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find VipLevelConfig config for: " + id);
        }

        return config;
    }

    public List<VipLevelConfig> ConfigList
    {
        get { return _configList; }
    }

    public void OnAfterDeserialize()
    {
        // Rebuilt after every deserialization. Add throws on a duplicate Id, so each Id must be
        // unique.
        _configs = new Dictionary<int, VipLevelConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        // Refilled from the dictionary's values, so the list order may differ from the loaded
        // order.
        _configList = new List<VipLevelConfig>();
        _configList.AddRange(_configs.Values);
    }
}
