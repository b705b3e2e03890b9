/*
 * Serializable list of resonance level rows; it offers no lookup.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SoulResonanceLevelConfigs
{
    [SerializeField]
    private List<SoulResonanceLevelConfig> _configList;
}
