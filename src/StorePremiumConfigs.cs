/*
 * A serialized list of premium-store rows, with no lookup by id.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class StorePremiumConfigs
{
    [SerializeField]
    private List<StorePremiumConfig> _configList;
}
