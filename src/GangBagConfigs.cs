using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GangBagConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, GangBagConfig> _configs;
    [SerializeField]
    private List<GangBagConfig> _configList;

    public GangBagConfig GetConfigById(int id)
    {
        GangBagConfig config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find GangBagConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, GangBagConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<GangBagConfig>();
        _configList.AddRange(_configs.Values);
    }
}
