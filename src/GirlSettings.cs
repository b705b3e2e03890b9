/*
 * Holds the serialized GirlSetting rows and indexes them by ConfigID once Unity has deserialized
 * them, so GetConfigById is a dictionary lookup. An unknown id returns null, with a warning only
 * in debug builds. Before serializing, the list is rebuilt from the dictionary's values.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GirlSettings : ISerializationCallbackReceiver
{
    private Dictionary<int, GirlSetting> _configs;
    [SerializeField]
    private List<GirlSetting> _configList;

    public GirlSetting GetConfigById(int id)
    {
        GirlSetting config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find GirlSetting config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, GirlSetting>();
        for (int i = 0; i < _configList.Count; i++)
        {
            // Dictionary.Add throws on a repeated ConfigID, so each row needs its own id.
            _configs.Add(_configList[i].ConfigID, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<GirlSetting>();
        _configList.AddRange(_configs.Values);
    }
}
