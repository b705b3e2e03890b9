/*
 * Keeps lottery rows in a serialized list. After Unity deserializes the list, the rows are indexed
 * by ConfigID in a dictionary that GetConfigById reads. Before serializing, the list is rebuilt
 * from the dictionary's values.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LotterySettings : ISerializationCallbackReceiver
{
    private Dictionary<int, LotterySetting> _configs;
    [SerializeField]
    private List<LotterySetting> _configList;

    public LotterySetting GetConfigById(int id)
    {
        LotterySetting config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find LotterySetting config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, LotterySetting>();
        for (int i = 0; i < _configList.Count; i++)
        {
            // Dictionary.Add throws on a repeated ConfigID.
            _configs.Add(_configList[i].ConfigID, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<LotterySetting>();
        _configList.AddRange(_configs.Values);
    }
}
