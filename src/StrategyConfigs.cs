using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class StrategyConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, StrategyConfig> _configs;
    [SerializeField]
    private List<StrategyConfig> _configList;

    public StrategyConfig GetConfigById(int id)
    {
        StrategyConfig config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find StrategyConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, StrategyConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<StrategyConfig>();
        _configList.AddRange(_configs.Values);
    }
}
