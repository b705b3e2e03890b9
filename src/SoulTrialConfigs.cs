/*
 * Holds the serialized list of SoulTrialConfig rows.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SoulTrialConfigs
{
    [SerializeField]
    private List<SoulTrialConfig> _configList;
}
