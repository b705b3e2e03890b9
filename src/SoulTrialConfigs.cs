using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SoulTrialConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, SoulTrialConfig> _configs;
    [SerializeField]
    private List<SoulTrialConfig> _configList;

    public SoulTrialConfig GetConfigById(int id)
    {
        SoulTrialConfig config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find SoulTrialConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, SoulTrialConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<SoulTrialConfig>();
        _configList.AddRange(_configs.Values);
    }
}
