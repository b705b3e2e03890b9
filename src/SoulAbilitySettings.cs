/*
 * Serializable list of soul ability settings; it has no accessor.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SoulAbilitySettings
{
    [SerializeField]
    private List<SoulAbilitySetting> _configList;
}
