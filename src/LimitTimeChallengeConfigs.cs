using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LimitTimeChallengeConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, LimitTimeChallengeConfig> _configs;
    [SerializeField]
    private List<LimitTimeChallengeConfig> _configList;

    public LimitTimeChallengeConfig GetConfigById(int id)
    {
        LimitTimeChallengeConfig config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find LimitTimeChallengeConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, LimitTimeChallengeConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<LimitTimeChallengeConfig>();
        _configList.AddRange(_configs.Values);
    }
}
