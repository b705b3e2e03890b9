using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GangLevelConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, GangLevelConfig> _configs;
    [SerializeField]
    private List<GangLevelConfig> _configList;

    public GangLevelConfig GetConfigById(int id)
    {
        GangLevelConfig config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find GangLevelConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, GangLevelConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<GangLevelConfig>();
        _configList.AddRange(_configs.Values);
    }
}
