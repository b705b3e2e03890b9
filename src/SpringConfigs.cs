/*
 * Holds the serialized list of SpringConfig rows.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SpringConfigs
{
    [SerializeField]
    private List<SpringConfig> _configList;
}
