/*
 * Serialized holder for a list of monster-in-level config entries.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MonsterInLevelConfigs
{
    [SerializeField]
    private List<MonsterInLevelConfig> _configList;
}
