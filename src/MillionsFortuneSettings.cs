/*
 * Keeps millions fortune settings as the list Unity serializes and as a dictionary by ConfigID
 * rebuilt in OnAfterDeserialize. GetConfigById looks ids up in that dictionary and returns null
 * when the id is absent, logging a warning only while the debug flag is set.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MillionsFortuneSettings : ISerializationCallbackReceiver
{
    private Dictionary<int, MillionsFortuneSetting> _configs;
    [SerializeField]
    private List<MillionsFortuneSetting> _configList;

    public MillionsFortuneSetting GetConfigById(int id)
    {
        MillionsFortuneSetting config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find MillionsFortuneSetting config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, MillionsFortuneSetting>();
        for (int i = 0; i < _configList.Count; i++)
        {
            // A ConfigID appearing twice in the list makes Dictionary.Add throw during
            // deserialization.
            _configs.Add(_configList[i].ConfigID, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<MillionsFortuneSetting>();
        _configList.AddRange(_configs.Values);
    }
}
