/*
 * Serialized holder for the list of limited arena reward settings rows.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LimitArenaRewardSettings
{
    [SerializeField]
    private List<LimitArenaRewardSetting> _configList;
}
