using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SpringCombinationConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, SpringCombinationConfig> _configs;
    [SerializeField]
    private List<SpringCombinationConfig> _configList;

    public SpringCombinationConfig GetConfigById(int id)
    {
        SpringCombinationConfig config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find SpringCombinationConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, SpringCombinationConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<SpringCombinationConfig>();
        _configList.AddRange(_configs.Values);
    }
}
