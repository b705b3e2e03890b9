/*
 * Holds the serialized list of SoulSuppressSetting rows.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SoulSuppressSettings
{
    [SerializeField]
    private List<SoulSuppressSetting> _configList;
}
