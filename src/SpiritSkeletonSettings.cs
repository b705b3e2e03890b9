using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SpiritSkeletonSettings : ISerializationCallbackReceiver
{
    private Dictionary<int, SpiritSkeletonSetting> _configs;
    [SerializeField]
    private List<SpiritSkeletonSetting> _configList;

    public SpiritSkeletonSetting GetConfigById(int id)
    {
        SpiritSkeletonSetting config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find SpiritSkeletonSetting config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, SpiritSkeletonSetting>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].ConfigID, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<SpiritSkeletonSetting>();
        _configList.AddRange(_configs.Values);
    }
}
