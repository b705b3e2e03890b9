/*
 * Holds the serialized list of SpringCombinationConfig rows.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SpringCombinationConfigs
{
    [SerializeField]
    private List<SpringCombinationConfig> _configList;
}
