using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GangBuildLevelConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, GangBuildLevelConfig> _configs;
    [SerializeField]
    private List<GangBuildLevelConfig> _configList;

    public GangBuildLevelConfig GetConfigById(int id)
    {
        GangBuildLevelConfig config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find GangBuildLevelConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, GangBuildLevelConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<GangBuildLevelConfig>();
        _configList.AddRange(_configs.Values);
    }
}
