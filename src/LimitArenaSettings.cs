/*
 * Limited arena settings table: after Unity deserializes the row list, OnAfterDeserialize indexes
 * the rows by config ID for GetConfigById, which returns null on a miss; OnBeforeSerialize
 * rebuilds the list from that index.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LimitArenaSettings : ISerializationCallbackReceiver
{
    private Dictionary<int, LimitArenaSetting> _configs;
    [SerializeField]
    private List<LimitArenaSetting> _configList;

    public LimitArenaSetting GetConfigById(int id)
    {
        LimitArenaSetting config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find LimitArenaSetting config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, LimitArenaSetting>();
        for (int i = 0; i < _configList.Count; i++)
        {
            // Dictionary.Add throws on a repeated key, so every row's config ID must be unique.
            _configs.Add(_configList[i].ConfigID, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<LimitArenaSetting>();
        _configList.AddRange(_configs.Values);
    }
}
