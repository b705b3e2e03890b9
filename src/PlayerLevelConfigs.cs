/*
 * Serialized list of PlayerLevelConfig rows, with no accessor over them.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PlayerLevelConfigs
{
    [SerializeField]
    private List<PlayerLevelConfig> _configList;
}
