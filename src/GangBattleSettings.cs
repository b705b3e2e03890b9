/*
 * Serialized list of gang battle settings, with no lookup.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GangBattleSettings
{
    [SerializeField]
    private List<GangBattleSetting> _configList;
}
