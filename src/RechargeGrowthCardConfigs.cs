/*
 * Keeps growth card rows in a serialized list and rebuilds an Id-keyed dictionary after
 * deserialization. Unlike the sibling config sets it exposes no list, only lookup through
 * GetConfigById.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class RechargeGrowthCardConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, RechargeGrowthCardConfig> _configs;
    [SerializeField]
    private List<RechargeGrowthCardConfig> _configList;

    public RechargeGrowthCardConfig GetConfigById(int id)
    {
        RechargeGrowthCardConfig config = null;
        // An unknown id gives null, and the warning appears only under Global.DEBUG.
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find RechargeGrowthCardConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, RechargeGrowthCardConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            // Two rows sharing an Id make Add throw, ending the rebuild.
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<RechargeGrowthCardConfig>();
        _configList.AddRange(_configs.Values);
    }
}
