using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GangBattleAwardConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, GangBattleAwardConfig> _configs;
    [SerializeField]
    private List<GangBattleAwardConfig> _configList;

    public GangBattleAwardConfig GetConfigById(int id)
    {
        GangBattleAwardConfig config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find GangBattleAwardConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, GangBattleAwardConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<GangBattleAwardConfig>();
        _configList.AddRange(_configs.Values);
    }
}
