using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class NpcConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, NpcConfig> _configs;
    [SerializeField]
    private List<NpcConfig> _configList;

    public NpcConfig GetConfigById(int id)
    {
        NpcConfig config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find NpcConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, NpcConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<NpcConfig>();
        _configList.AddRange(_configs.Values);
    }
}
