/*
 * Holds a serialized list of ShareConfig entries, with no lookup method.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ShareConfigs
{
    [SerializeField]
    private List<ShareConfig> _configList;
}
