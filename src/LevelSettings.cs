/*
 * Serialized holder for the list of LevelSetting rows, without a lookup.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LevelSettings
{
    [SerializeField]
    private List<LevelSetting> _configList;
}
