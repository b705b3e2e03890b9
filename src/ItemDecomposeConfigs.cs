/*
 * A serializable list of ItemDecomposeConfig rows, with no index or accessor.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ItemDecomposeConfigs
{
    [SerializeField]
    private List<ItemDecomposeConfig> _configList;
}
