/*
 * Serialized list of EquipmentUpgradeConfig rows, kept as the inspector edits it.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class EquipmentUpgradeConfigs
{
    [SerializeField]
    private List<EquipmentUpgradeConfig> _configList;
}
