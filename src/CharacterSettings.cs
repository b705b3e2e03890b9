/*
 * Serialized list of CharacterSetting rows, with no lookup members of its own.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CharacterSettings
{
    [SerializeField]
    private List<CharacterSetting> _configList;
}
