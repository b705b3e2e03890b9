/*
 * Serialized list of gang build config rows, with no lookup.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GangBuildConfigs
{
    [SerializeField]
    private List<GangBuildConfig> _configList;
}
