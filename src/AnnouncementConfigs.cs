using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class AnnouncementConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, AnnouncementConfig> _configs;
    [SerializeField]
    private List<AnnouncementConfig> _configList;

    public AnnouncementConfig GetConfigById(int id)
    {
        AnnouncementConfig config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find AnnouncementConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, AnnouncementConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<AnnouncementConfig>();
        _configList.AddRange(_configs.Values);
    }
}
