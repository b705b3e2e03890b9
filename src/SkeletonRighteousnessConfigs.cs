/*
 * Serializable list of these rows; it offers no lookup or accessor.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SkeletonRighteousnessConfigs
{
    [SerializeField]
    private List<SkeletonRighteousnessConfig> _configList;
}
