/*
 * Serialized list of gang level rows, with no lookup.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GangLevelConfigs
{
    [SerializeField]
    private List<GangLevelConfig> _configList;
}
