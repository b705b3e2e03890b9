/*
 * Serialized list of CookingSetting rows, with no lookup of its own.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CookingSettings
{
    [SerializeField]
    private List<CookingSetting> _configList;
}
