/*
 * Holds the serialized list of SoulResonanceSetting rows.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SoulResonanceSettings
{
    [SerializeField]
    private List<SoulResonanceSetting> _configList;
}
