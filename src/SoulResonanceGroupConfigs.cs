/*
 * Serializable list of resonance group rows; it offers no lookup.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SoulResonanceGroupConfigs
{
    [SerializeField]
    private List<SoulResonanceGroupConfig> _configList;
}
