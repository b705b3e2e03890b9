/*
 * Defines TopArenaSetting, a serializable record of timing, count and level limits plus one
 * TopArenaRule value, and TopArenaSettings, which indexes records by ConfigID. The container fills
 * its dictionary either through LoadConfig or, after Unity deserializes _configList, through
 * OnAfterDeserialize. OnBeforeSerialize copies the dictionary back into the list before Unity
 * writes it. GetConfigById and FindConfigById read only the dictionary, so one of those fill paths
 * must run before any lookup.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class TopArenaSetting
{
    [SerializeField]
    private int _configID;
    [SerializeField]
    private int _timeLimit;
    [SerializeField]
    private int _cDTime;
    [SerializeField]
    private int _fightLogCount;
    [SerializeField]
    private int _openLevel;
    [SerializeField]
    private int _useLevel;
    [SerializeField]
    private int _awardCondition;
    [SerializeField]
    private int _minNum;
    /// <summary>
    /// Holds one TopArenaRule, not an array, and ParseTopArenaRule replaces it from a single text
    /// value.
    /// </summary>
    [SerializeField]
    private TopArenaRule _topArenaRule;
    [SerializeField]
    private int _defaultScore;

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

    public int TimeLimit
    {
        get
        {
            return _timeLimit;
        }
        set
        {
            _timeLimit = value;
        }
    }

    public int CDTime
    {
        get
        {
            return _cDTime;
        }
        set
        {
            _cDTime = value;
        }
    }

    public int FightLogCount
    {
        get
        {
            return _fightLogCount;
        }
        set
        {
            _fightLogCount = value;
        }
    }

    public int OpenLevel//开放等级
    {
        get
        {
            return _openLevel;
        }
        set
        {
            _openLevel = value;
        }
    }

    public int UseLevel
    {
        get
        {
            return _useLevel;
        }
        set
        {
            _useLevel = value;
        }
    }

    public int AwardCondition
    {
        get
        {
            return _awardCondition;
        }
        set
        {
            _awardCondition = value;
        }
    }

    public int MinNum
    {
        get
        {
            return _minNum;
        }
        set
        {
            _minNum = value;
        }
    }

    public TopArenaRule TopArenaRule
    {
        get
        {
            return _topArenaRule;
        }
        set
        {
            _topArenaRule = value;
        }
    }

    public int DefaultScore
    {
        get
        {
            return _defaultScore;
        }
        set
        {
            _defaultScore = value;
        }
    }

    /// <summary>
    /// Uses ParseStruct rather than ParseArrayOfStruct because the field is a single struct.
    /// </summary>
    public void ParseTopArenaRule(string text)
    {
        _topArenaRule = ConfigLoader.ParseStruct<TopArenaRule>(text);
    }
}

[System.Serializable]
public class TopArenaSettings : ISerializationCallbackReceiver
{
    //params
    private Dictionary<int, TopArenaSetting> _configs;
    [SerializeField]
    private List<TopArenaSetting> _configList;
    //constructors
    public TopArenaSettings()
    {
    }
    //interface
    public void LoadConfig(string path)
    {
        // Calling again assigns a new dictionary. A caller that kept the earlier Configs reference
        // still holds the old data.
        _configs = ConfigLoader.Load<int, TopArenaSetting>(path, "ConfigID");
    }
    public TopArenaSetting GetConfigById(int id)
    {
        TopArenaSetting config = null;
        _configs.TryGetValue(id, out config);
        // Returns null on a miss in every build; Global.DEBUG only adds the warning.
        if (Global.DEBUG)
        {
            if (config == null)
                Debug.LogWarning("Failed to find TopArenaSetting config for: " + id);
        }
        return config;
    }
    public TopArenaSetting FindConfigById(int id)
    {
        TopArenaSetting config = null;
        _configs.TryGetValue(id, out config);
        return config;
    }
    public Dictionary<int, TopArenaSetting> Configs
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
        // For example, a list holding ConfigID 1 and 2 gives a two-key table, while a second entry
        // with ConfigID 1 makes Add throw.
        _configs = new Dictionary<int, TopArenaSetting>();
        for(int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].ConfigID, _configList[i]);
        }
    }
    public void OnBeforeSerialize()
    {
        _configList = new List<TopArenaSetting>();
        // The list receives references to the same setting objects, not copies of them.
        _configList.AddRange(_configs.Values);
    }
    #endregion
}
