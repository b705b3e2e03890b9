/*
 * Indexes the static blood rows by Id once Unity has deserialized them as a list. Before
 * serializing, the list is rebuilt from the dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class StaticBloodConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, StaticBloodConfig> _configs;
    [SerializeField]
    private List<StaticBloodConfig> _configList;

    public StaticBloodConfig FindConfigById(int id)
    {
        StaticBloodConfig config = null;
        // An unknown id, including 0, yields null without a warning; StaticBloodMgr turns that
        // null into 0 Hp and 0 fight power.
        _configs.TryGetValue(id, out config);
        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, StaticBloodConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            // Add throws on a repeated Id.
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        // Rebuilt from the dictionary's values.
        _configList = new List<StaticBloodConfig>();
        _configList.AddRange(_configs.Values);
    }
}
