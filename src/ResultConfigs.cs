/*
 * Holds a serialized list of ResultConfig entries, with no lookup method.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ResultConfigs
{
    [SerializeField]
    private List<ResultConfig> _configList;
}
