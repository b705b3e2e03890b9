/*
 * Holds the girl rows that Unity serializes as a list and finds them by id through a dictionary
 * built after deserialization. Before serialization the dictionary is written back into the list.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GirlConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, GirlConfig> _configs;
    [SerializeField]
    private List<GirlConfig> _configList;

    /// <summary>
    /// Returns the serialized list itself; edits to it reach GetConfigById only after the
    /// dictionary is rebuilt.
    /// </summary>
    public List<GirlConfig> ConfigList
    {
        get { return _configList; }
    }

    public GirlConfig GetConfigById(int id)
    {
        GirlConfig config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find GirlConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, GirlConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            // A repeated Id makes Add throw.
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<GirlConfig>();
        _configList.AddRange(_configs.Values);
    }
}
