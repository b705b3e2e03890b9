/*
 * Holds the gang settings that Unity serializes as a list and finds them by ConfigID through a
 * dictionary. The dictionary is rebuilt after deserialization and written back into the list
 * before serialization.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GangSettings : ISerializationCallbackReceiver
{
    private Dictionary<int, GangSetting> _configs;
    [SerializeField]
    private List<GangSetting> _configList;

    public GangSetting GetConfigById(int id)
    {
        GangSetting config = null;
        _configs.TryGetValue(id, out config);

        // An unknown id returns null; the warning is logged only in debug.
        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find GangSetting config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, GangSetting>();
        for (int i = 0; i < _configList.Count; i++)
        {
            // Keyed by ConfigID; a repeated ConfigID makes Add throw.
            _configs.Add(_configList[i].ConfigID, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<GangSetting>();
        _configList.AddRange(_configs.Values);
    }
}
