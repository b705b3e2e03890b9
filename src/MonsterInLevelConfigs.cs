using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MonsterInLevelConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, MonsterInLevelConfig> _configs;
    [SerializeField]
    private List<MonsterInLevelConfig> _configList;

    public MonsterInLevelConfig GetConfigById(int id)
    {
        MonsterInLevelConfig config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find MonsterInLevelConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, MonsterInLevelConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<MonsterInLevelConfig>();
        _configList.AddRange(_configs.Values);
    }
}
