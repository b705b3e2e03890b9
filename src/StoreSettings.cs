/*
 * A serialized list of store setting rows, with no lookup by id.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class StoreSettings
{
    [SerializeField]
    private List<StoreSetting> _configList;
}
