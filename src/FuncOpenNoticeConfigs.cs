using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class FuncOpenNoticeConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, FuncOpenNoticeConfig> _configs;
    [SerializeField]
    private List<FuncOpenNoticeConfig> _configList;

    public FuncOpenNoticeConfig GetConfigById(int id)
    {
        FuncOpenNoticeConfig config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find FuncOpenNoticeConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, FuncOpenNoticeConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<FuncOpenNoticeConfig>();
        _configList.AddRange(_configs.Values);
    }
}
