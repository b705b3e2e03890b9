/*
 * Serialized holder for the list of limit-time challenge config rows.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LimitTimeChallengeConfigs
{
    [SerializeField]
    private List<LimitTimeChallengeConfig> _configList;
}
