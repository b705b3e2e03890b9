/*
 * Serialized list of CookingLevelConfig rows, with no lookup of its own.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CookingLevelConfigs
{
    [SerializeField]
    private List<CookingLevelConfig> _configList;
}
