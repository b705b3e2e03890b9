using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ResultConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, ResultConfig> _configs;
    [SerializeField]
    private List<ResultConfig> _configList;

    public ResultConfig GetConfigById(int id)
    {
        ResultConfig config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find ResultConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, ResultConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<ResultConfig>();
        _configList.AddRange(_configs.Values);
    }
}
