using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PlayerLevelConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, PlayerLevelConfig> _configs;
    [SerializeField]
    private List<PlayerLevelConfig> _configList;

    public PlayerLevelConfig GetConfigById(int id)
    {
        PlayerLevelConfig config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find PlayerLevelConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, PlayerLevelConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<PlayerLevelConfig>();
        _configList.AddRange(_configs.Values);
    }
}
