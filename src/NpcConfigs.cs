/*
 * Serialized holder for a list of NPC config entries.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class NpcConfigs
{
    [SerializeField]
    private List<NpcConfig> _configList;
}
