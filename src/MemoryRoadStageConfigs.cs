/*
 * Serialized holder for a list of memory road stage config entries.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MemoryRoadStageConfigs
{
    [SerializeField]
    private List<MemoryRoadStageConfig> _configList;
}
