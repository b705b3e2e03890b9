/*
 * Serialized list of gang log rows, with no lookup.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GangLogConfigs
{
    [SerializeField]
    private List<GangLogConfig> _configList;
}
