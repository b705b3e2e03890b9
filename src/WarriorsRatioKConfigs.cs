/*
 * Serialized holder for the list of its table's rows.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class WarriorsRatioKConfigs
{
    [SerializeField]
    private List<WarriorsRatioKConfig> _configList;
}
