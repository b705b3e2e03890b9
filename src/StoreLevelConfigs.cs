/*
 * A serialized list of store-level rows, with no lookup by id.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class StoreLevelConfigs
{
    [SerializeField]
    private List<StoreLevelConfig> _configList;
}
