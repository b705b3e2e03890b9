using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GangBuildConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, GangBuildConfig> _configs;
    [SerializeField]
    private List<GangBuildConfig> _configList;

    public GangBuildConfig GetConfigById(int id)
    {
        GangBuildConfig config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find GangBuildConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, GangBuildConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<GangBuildConfig>();
        _configList.AddRange(_configs.Values);
    }
}
