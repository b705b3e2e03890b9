using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SpringConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, SpringConfig> _configs;
    [SerializeField]
    private List<SpringConfig> _configList;

    public SpringConfig GetConfigById(int id)
    {
        SpringConfig config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find SpringConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, SpringConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<SpringConfig>();
        _configList.AddRange(_configs.Values);
    }
}
