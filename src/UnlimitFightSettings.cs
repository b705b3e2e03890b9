/*
 * Defines UnlimitFightSetting, a serializable record of six ints covering a level requirement,
 * message counts and several times, and UnlimitFightSettings, which indexes records by ConfigID.
 * Records arrive through LoadConfig or through Unity deserializing _configList. The two
 * serialization callbacks copy entries between that list and the dictionary, and every lookup
 * reads the dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class UnlimitFightSetting
{
    [SerializeField]
    private int _configID;
    [SerializeField]
    private int _needPlayerLevel;
    [SerializeField]
    private int _recentMessageNumber;
    [SerializeField]
    private int _rollTime;
    [SerializeField]
    private int _recentMessageTime;
    [SerializeField]
    private int _resetTime;

    public int ConfigID
    {
        get
        {
            return _configID;
        }
        set
        {
            _configID = value;
        }
    }

    public int NeedPlayerLevel
    {
        get
        {
            return _needPlayerLevel;
        }
        set
        {
            _needPlayerLevel = value;
        }
    }

    public int RecentMessageNumber
    {
        get
        {
            return _recentMessageNumber;
        }
        set
        {
            _recentMessageNumber = value;
        }
    }

    public int RollTime
    {
        get
        {
            return _rollTime;
        }
        set
        {
            _rollTime = value;
        }
    }

    public int RecentMessageTime
    {
        get
        {
            return _recentMessageTime;
        }
        set
        {
            _recentMessageTime = value;
        }
    }

    public int ResetTime
    {
        get
        {
            return _resetTime;
        }
        set
        {
            _resetTime = value;
        }
    }
}

[System.Serializable]
public class UnlimitFightSettings : ISerializationCallbackReceiver
{
    //params
    private Dictionary<int, UnlimitFightSetting> _configs;
    [SerializeField]
    private List<UnlimitFightSetting> _configList;
    //constructors
    public UnlimitFightSettings()
    {
    }
    //interface
    public void LoadConfig(string path)
    {
        // Each call replaces the dictionary; "ConfigID" is the same member that OnAfterDeserialize
        // keys on.
        _configs = ConfigLoader.Load<int, UnlimitFightSetting>(path, "ConfigID");
    }
    /// <summary>
    /// Returns null on a miss, and under Global.DEBUG it also logs the missing id. FindConfigById
    /// gives the same result without the warning.
    /// </summary>
    public UnlimitFightSetting GetConfigById(int id)
    {
        UnlimitFightSetting config = null;
        _configs.TryGetValue(id, out config);
        if (Global.DEBUG)
        {
            if (config == null)
                Debug.LogWarning("Failed to find UnlimitFightSetting config for: " + id);
        }
        return config;
    }
    public UnlimitFightSetting FindConfigById(int id)
    {
        UnlimitFightSetting config = null;
        _configs.TryGetValue(id, out config);
        return config;
    }
    /// <summary>
    /// Exposes the live dictionary, which is null until LoadConfig or OnAfterDeserialize has run.
    /// </summary>
    public Dictionary<int, UnlimitFightSetting> Configs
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
        _configs = new Dictionary<int, UnlimitFightSetting>();
        for(int i = 0; i < _configList.Count; i++)
        {
            // A repeated ConfigID makes Add throw after the earlier entries are already added.
            _configs.Add(_configList[i].ConfigID, _configList[i]);
        }
    }
    public void OnBeforeSerialize()
    {
        _configList = new List<UnlimitFightSetting>();
        // The list holds the same setting objects as the dictionary, so an edit made through
        // either one shows in both.
        _configList.AddRange(_configs.Values);
    }
    #endregion
}
