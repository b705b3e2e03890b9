/*
 * Serializable list of soul resonance rows; it offers no lookup.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SoulResonanceConfigs
{
    [SerializeField]
    private List<SoulResonanceConfig> _configList;
}
