/*
 * Serialized list of gang build level rows, with no lookup.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GangBuildLevelConfigs
{
    [SerializeField]
    private List<GangBuildLevelConfig> _configList;
}
