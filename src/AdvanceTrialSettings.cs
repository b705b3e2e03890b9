/*
 * Looks up advance trial settings by config id. Unity serializes the list, and after loading, the
 * list is rebuilt into a dictionary keyed by ConfigId.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class AdvanceTrialSettings : ISerializationCallbackReceiver
{
    private Dictionary<int, AdvanceTrialSetting> _configs;
    [SerializeField]
    private List<AdvanceTrialSetting> _configList;

    public AdvanceTrialSetting GetConfigById(int id)
    {
        AdvanceTrialSetting config = null;
        // A missing id leaves config null, and the warning is logged only when Global.DEBUG is
        // set.
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find AdvanceTrialSetting config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, AdvanceTrialSetting>();
        for (int i = 0; i < _configList.Count; i++)
        {
            // Dictionary.Add throws on a repeated ConfigId, so the list must hold each id only
            // once.
            _configs.Add(_configList[i].ConfigId, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<AdvanceTrialSetting>();
        _configList.AddRange(_configs.Values);
    }
}
