using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class VideoRecordingSettings : ISerializationCallbackReceiver
{
    private Dictionary<int, VideoRecordingSetting> _configs;
    [SerializeField]
    private List<VideoRecordingSetting> _configList;

    public VideoRecordingSetting GetConfigById(int id)
    {
        VideoRecordingSetting config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find VideoRecordingSetting config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, VideoRecordingSetting>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].ConfigID, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<VideoRecordingSetting>();
        _configList.AddRange(_configs.Values);
    }
}
