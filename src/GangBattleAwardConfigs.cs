/*
 * Serialized list of gang battle award rows, with no lookup.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GangBattleAwardConfigs
{
    [SerializeField]
    private List<GangBattleAwardConfig> _configList;
}
