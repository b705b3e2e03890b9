/*
 * Serialized list of gang bag config rows, with no lookup.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GangBagConfigs
{
    [SerializeField]
    private List<GangBagConfig> _configList;
}
