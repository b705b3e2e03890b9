/*
 * Serialized list of CookingItemConfig rows, with no lookup of its own.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CookingItemConfigs
{
    [SerializeField]
    private List<CookingItemConfig> _configList;
}
