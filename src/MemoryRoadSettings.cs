/*
 * Keeps memory road settings twice: as the list Unity serializes and as a dictionary by ConfigID
 * that is rebuilt after each load. GetConfigById reads the dictionary, returns null for a missing
 * id, and logs a warning in that case only when the debug flag is on.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MemoryRoadSettings : ISerializationCallbackReceiver
{
    private Dictionary<int, MemoryRoadSetting> _configs;
    [SerializeField]
    private List<MemoryRoadSetting> _configList;

    public MemoryRoadSetting GetConfigById(int id)
    {
        MemoryRoadSetting config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find MemoryRoadSetting config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, MemoryRoadSetting>();
        for (int i = 0; i < _configList.Count; i++)
        {
            // Dictionary.Add throws on a repeated ConfigID, so the list may hold each id only
            // once.
            _configs.Add(_configList[i].ConfigID, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<MemoryRoadSetting>();
        _configList.AddRange(_configs.Values);
    }
}
