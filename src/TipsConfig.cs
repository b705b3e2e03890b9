/*
 * Defines TipsConfig, a serializable row of three ints, and TipsConfigs, which stores rows in a
 * dictionary keyed by ConfigId. Rows come either from LoadConfig or from Unity deserializing
 * _configList. OnAfterDeserialize rebuilds the dictionary from that list and OnBeforeSerialize
 * writes it back, so both paths end with the same lookup table.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class TipsConfig
{
    /// <summary>
    /// Private fields carry SerializeField so that Unity stores them, and the properties only pass
    /// values through.
    /// </summary>
    [SerializeField]
    private int _configId;
    [SerializeField]
    private int _globalStringId;
    [SerializeField]
    private int _playerLevelRange;

    public int ConfigId
    {
        get
        {
            return _configId;
        }
        set
        {
            _configId = value;
        }
    }

    public int GlobalStringId
    {
        get
        {
            return _globalStringId;
        }
        set
        {
            _globalStringId = value;
        }
    }

    public int PlayerLevelRange
    {
        get
        {
            return _playerLevelRange;
        }
        set
        {
            _playerLevelRange = value;
        }
    }
}

[System.Serializable]
public class TipsConfigs : ISerializationCallbackReceiver
{
    //params
    private Dictionary<int, TipsConfig> _configs;
    [SerializeField]
    private List<TipsConfig> _configList;
    //constructors
    public TipsConfigs()
    {
    }
    //interface
    public void LoadConfig(string path)
    {
        _configs = ConfigLoader.Load<int, TipsConfig>(path, "ConfigId");
    }
    /// <summary>
    /// Logs a warning when no row matches and Global.DEBUG is on, then returns null; FindConfigById
    /// is the silent variant.
    /// </summary>
    public TipsConfig GetConfigById(int id)
    {
        TipsConfig config = null;
        _configs.TryGetValue(id, out config);
        if (Global.DEBUG)
        {
            if (config == null)
                Debug.LogWarning("Failed to find TipsConfig config for: " + id);
        }
        return config;
    }
    public TipsConfig FindConfigById(int id)
    {
        TipsConfig config = null;
        _configs.TryGetValue(id, out config);
        return config;
    }
    public Dictionary<int, TipsConfig> Configs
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
        // Builds a fresh dictionary on each call. Two list entries with the same ConfigId, for
        // example both 5, make Add throw.
        _configs = new Dictionary<int, TipsConfig>();
        for(int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].ConfigId, _configList[i]);
        }
    }
    public void OnBeforeSerialize()
    {
        _configList = new List<TipsConfig>();
        _configList.AddRange(_configs.Values);
    }
    #endregion
}
