using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LimitArenaRewardSettings : ISerializationCallbackReceiver
{
    private Dictionary<int, LimitArenaRewardSetting> _configs;
    [SerializeField]
    private List<LimitArenaRewardSetting> _configList;

    public LimitArenaRewardSetting GetConfigById(int id)
    {
        LimitArenaRewardSetting config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find LimitArenaRewardSetting config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, LimitArenaRewardSetting>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].ConfigID, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<LimitArenaRewardSetting>();
        _configList.AddRange(_configs.Values);
    }
}
