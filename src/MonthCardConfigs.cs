/*
 * Serialized holder for a list of month card config entries.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MonthCardConfigs
{
    [SerializeField]
    private List<MonthCardConfig> _configList;
}
