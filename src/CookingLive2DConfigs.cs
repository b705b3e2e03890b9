/*
 * Serialized list of CookingLive2DConfig rows, with no lookup of its own.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CookingLive2DConfigs
{
    [SerializeField]
    private List<CookingLive2DConfig> _configList;
}
