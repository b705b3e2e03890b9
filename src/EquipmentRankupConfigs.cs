/*
 * Lets equipment rank-up rows be looked up by Id. Each Id packs the equipment id and stage as
 * equipmentId * 100 + stage. OnAfterDeserialize indexes Unity's _configList into _configs, and
 * EquipmentPanel then reads it by StageId.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class EquipmentRankupConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, EquipmentRankupConfig> _configs;
    [SerializeField]
    private List<EquipmentRankupConfig> _configList;

    public EquipmentRankupConfig GetConfigById(int id)
    {
        EquipmentRankupConfig config = null;
        // For an id not in the table, null is returned.
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find EquipmentRankupConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, EquipmentRankupConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            // Two rows with the same packed Id make Dictionary.Add throw.
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<EquipmentRankupConfig>();
        _configList.AddRange(_configs.Values);
    }
}
