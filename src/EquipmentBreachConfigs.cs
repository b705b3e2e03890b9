/*
 * Lets equipment breach rows be looked up by Id. Unity fills _configList, and OnAfterDeserialize
 * indexes it into _configs for GetConfigById. EquipmentPanel probes ids in sequence and hides a
 * skill row when the lookup returns null.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class EquipmentBreachConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, EquipmentBreachConfig> _configs;
    [SerializeField]
    private List<EquipmentBreachConfig> _configList;

    public EquipmentBreachConfig GetConfigById(int id)
    {
        EquipmentBreachConfig config = null;
        // A missing id gives null; EquipmentPanel uses that null to hide the row.
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find EquipmentBreachConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, EquipmentBreachConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            // Duplicate Ids make Dictionary.Add throw while deserializing.
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<EquipmentBreachConfig>();
        _configList.AddRange(_configs.Values);
    }
}
