using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GangLogConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, GangLogConfig> _configs;
    [SerializeField]
    private List<GangLogConfig> _configList;

    public GangLogConfig GetConfigById(int id)
    {
        GangLogConfig config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find GangLogConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, GangLogConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<GangLogConfig>();
        _configList.AddRange(_configs.Values);
    }
}
