/*
 * A serializable list of IchigoTrialSphereConfig rows, with no index or public accessor.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class IchigoTrialSphereConfigs
{
    [SerializeField]
    private List<IchigoTrialSphereConfig> _configList;
}
