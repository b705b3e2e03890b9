/*
 * Holds the dress rows that Unity serializes as a list and finds them by id through a dictionary
 * built after deserialization. Before serialization the dictionary is written back into the list.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GirlFashionConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, GirlFashionConfig> _configs;
    [SerializeField]
    private List<GirlFashionConfig> _configList;

    public GirlFashionConfig GetConfigById(int id)
    {
        GirlFashionConfig config = null;
        _configs.TryGetValue(id, out config);

        // An unknown id returns null; the warning is logged only in debug.
        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find GirlFashionConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, GirlFashionConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            // A repeated Id makes Add throw.
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<GirlFashionConfig>();
        _configList.AddRange(_configs.Values);
    }
}
