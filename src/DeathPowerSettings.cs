/*
 * Serialized list of DeathPowerSetting rows, kept as the inspector edits it.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class DeathPowerSettings
{
    [SerializeField]
    private List<DeathPowerSetting> _configList;
}
