/*
 * Indexes the power level rows by Id after deserialization. GetConfigById logs a warning on a miss
 * in debug builds, while FindConfigById returns null without a warning. IsLast depends on a
 * level's successor having the id one higher.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class HogyokuPowerConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, HogyokuPowerConfig> _configs;
    [SerializeField]
    private List<HogyokuPowerConfig> _configList;

    public HogyokuPowerConfig GetConfigById(int id)
    {
        HogyokuPowerConfig config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find HogyokuPowerConfig config for: " + id);
        }

        return config;
    }

    public HogyokuPowerConfig FindConfigById(int id)
    {
        HogyokuPowerConfig config = null;
        _configs.TryGetValue(id, out config);
        return config;
    }

    /// <summary>
    /// The next level of an id is id + 1, so an id is the last one when no row holds id + 1.
    /// </summary>
    public bool IsLast(int id)
    {
        // Example: with rows 101, 102 and 103, IsLast(103) is true and IsLast(101) is false; a gap
        // such as a missing 102 would make 101 count as last.
        return !_configs.ContainsKey(id + 1);
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, HogyokuPowerConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<HogyokuPowerConfig>();
        _configList.AddRange(_configs.Values);
    }
}
