/*
 * Serialized list of CookingConfig rows, with no lookup of its own.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CookingConfigs
{
    [SerializeField]
    private List<CookingConfig> _configList;
}
