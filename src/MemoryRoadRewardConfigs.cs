/*
 * Serialized holder for a list of memory road reward config entries.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MemoryRoadRewardConfigs
{
    [SerializeField]
    private List<MemoryRoadRewardConfig> _configList;
}
