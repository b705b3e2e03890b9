/*
 * Unity serializes only _configList. After loading, OnAfterDeserialize builds the
 * ActivityType-keyed dictionary that GetConfigById reads, and OnBeforeSerialize rebuilds the list
 * from that dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class RechargeActivityConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, RechargeActivityConfig> _configs;
    [SerializeField]
    private List<RechargeActivityConfig> _configList;

    public RechargeActivityConfig GetConfigById(int id)
    {
        RechargeActivityConfig config = null;
        // On a miss TryGetValue leaves config null, so callers get null; the warning appears only
        // when Global.DEBUG is set.
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find RechargeActivityConfig config for: " + id);
        }

        return config;
    }

    public List<RechargeActivityConfig> ConfigList
    {
        get { return _configList; }
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, RechargeActivityConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            // Dictionary.Add throws on a repeated key, so two rows with the same ActivityType stop
            // the lookup from being built.
            _configs.Add(_configList[i].ActivityType, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<RechargeActivityConfig>();
        // The saved list follows the dictionary's enumeration order.
        _configList.AddRange(_configs.Values);
    }
}
