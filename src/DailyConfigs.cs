/*
 * Serialized list of DailyConfig rows, with no lookup of its own.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class DailyConfigs
{
    [SerializeField]
    private List<DailyConfig> _configList;
}
