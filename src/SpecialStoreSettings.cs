/*
 * Holds the serialized list of SpecialStoreSetting rows.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SpecialStoreSettings
{
    [SerializeField]
    private List<SpecialStoreSetting> _configList;
}
