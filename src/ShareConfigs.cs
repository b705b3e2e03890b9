using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ShareConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, ShareConfig> _configs;
    [SerializeField]
    private List<ShareConfig> _configList;

    public ShareConfig GetConfigById(int id)
    {
        ShareConfig config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find ShareConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, ShareConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<ShareConfig>();
        _configList.AddRange(_configs.Values);
    }
}
