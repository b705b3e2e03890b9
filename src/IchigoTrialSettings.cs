/*
 * A serializable list of IchigoTrialSetting rows, with no index or public accessor.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class IchigoTrialSettings
{
    [SerializeField]
    private List<IchigoTrialSetting> _configList;
}
