using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LimitArenaConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, LimitArenaConfig> _configs;
    [SerializeField]
    private List<LimitArenaConfig> _configList;

    public LimitArenaConfig GetConfigById(int id)
    {
        LimitArenaConfig config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find LimitArenaConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, LimitArenaConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<LimitArenaConfig>();
        _configList.AddRange(_configs.Values);
    }
}
