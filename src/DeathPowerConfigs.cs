/*
 * Serialized list of DeathPowerConfig rows, kept as the inspector edits it.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class DeathPowerConfigs
{
    [SerializeField]
    private List<DeathPowerConfig> _configList;
}
