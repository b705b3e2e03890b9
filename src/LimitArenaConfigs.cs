/*
 * Serialized holder for the list of limited arena config rows.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LimitArenaConfigs
{
    [SerializeField]
    private List<LimitArenaConfig> _configList;
}
