/*
 * Lets destiny fight settings rows be looked up by ConfigID. After Unity deserializes _configList,
 * OnAfterDeserialize builds the _configs dictionary that GetConfigById reads. Before serializing,
 * the list is rebuilt from that dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class DestinyFightSettings : ISerializationCallbackReceiver
{
    private Dictionary<int, DestinyFightSetting> _configs;
    [SerializeField]
    private List<DestinyFightSetting> _configList;

    public DestinyFightSetting GetConfigById(int id)
    {
        DestinyFightSetting config = null;
        // When the id is absent, null is returned; the warning is logged only while Global.DEBUG
        // is set.
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find DestinyFightSetting config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, DestinyFightSetting>();
        for (int i = 0; i < _configList.Count; i++)
        {
            // Keyed by ConfigID, not by a row Id; a repeated ConfigID makes Dictionary.Add throw.
            _configs.Add(_configList[i].ConfigID, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<DestinyFightSetting>();
        _configList.AddRange(_configs.Values);
    }
}
