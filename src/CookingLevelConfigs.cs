using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CookingLevelConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, CookingLevelConfig> _configs;
    [SerializeField]
    private List<CookingLevelConfig> _configList;

    public CookingLevelConfig GetConfigById(int id)
    {
        CookingLevelConfig config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find CookingLevelConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, CookingLevelConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<CookingLevelConfig>();
        _configList.AddRange(_configs.Values);
    }
}
