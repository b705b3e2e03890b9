using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LevelSettings : ISerializationCallbackReceiver
{
    private Dictionary<int, LevelSetting> _configs;
    [SerializeField]
    private List<LevelSetting> _configList;

    public LevelSetting GetConfigById(int id)
    {
        LevelSetting config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find LevelSetting config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, LevelSetting>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].ConfigID, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<LevelSetting>();
        _configList.AddRange(_configs.Values);
    }
}
