using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PrivilegeTypeConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, PrivilegeTypeConfig> _configs;
    [SerializeField]
    private List<PrivilegeTypeConfig> _configList;

    public PrivilegeTypeConfig GetConfigById(int id)
    {
        PrivilegeTypeConfig config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find PrivilegeTypeConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, PrivilegeTypeConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<PrivilegeTypeConfig>();
        _configList.AddRange(_configs.Values);
    }
}
