using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class EquipmentUpgradeConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, EquipmentUpgradeConfig> _configs;
    [SerializeField]
    private List<EquipmentUpgradeConfig> _configList;

    public EquipmentUpgradeConfig GetConfigById(int id)
    {
        EquipmentUpgradeConfig config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find EquipmentUpgradeConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, EquipmentUpgradeConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<EquipmentUpgradeConfig>();
        _configList.AddRange(_configs.Values);
    }
}
