/*
 * Holds ThroughBoundedSetting entries keyed by ConfigID, filled either by LoadConfig from a path
 * or by Unity deserializing _configList. Unity cannot serialize the dictionary, so the two
 * serialization callbacks copy entries between the list and the dictionary, and both lookups read
 * only the dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ThroughBoundedSettings : ISerializationCallbackReceiver
{
    //params
    private Dictionary<int, ThroughBoundedSetting> _configs;
    [SerializeField]
    private List<ThroughBoundedSetting> _configList;
    //constructors
    public ThroughBoundedSettings()
    {
    }
    //interface
    public void LoadConfig(string path)
    {
        // Replaces the whole dictionary and discards earlier entries; "ConfigID" matches the
        // member that OnAfterDeserialize keys on.
        _configs = ConfigLoader.Load<int, ThroughBoundedSetting>(path, "ConfigID");
    }
    public ThroughBoundedSetting GetConfigById(int id)
    {
        ThroughBoundedSetting config = null;
        _configs.TryGetValue(id, out config);
        // Both lookups return null on a miss, but this one also warns when Global.DEBUG is set.
        if (config == null && Global.DEBUG)
            Debug.LogWarning("Failed to find ThroughBoundedSetting config for: " + id);
        return config;
    }
    public ThroughBoundedSetting FindConfigById(int id)
    {
        ThroughBoundedSetting config = null;
        _configs.TryGetValue(id, out config);
        return config;
    }
    public Dictionary<int, ThroughBoundedSetting> Configs
    {
        get
        {
            return _configs;
        }
    }

    //private
    #region implemente ISerializationCallbackReceiver
    // Unity要求能够序列化的字典，通过列表的方式取代字典在Unity中序列化字典
    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, ThroughBoundedSetting>();
        for(int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].ConfigID, _configList[i]);
        }
    }
    public void OnBeforeSerialize()
    {
        _configList = new List<ThroughBoundedSetting>();
        _configList.AddRange(_configs.Values);
    }
    #endregion
}
