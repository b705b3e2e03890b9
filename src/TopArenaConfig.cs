/*
 * Defines TopArenaConfig, a serializable row with a level, a points range, a ratio and an array of
 * RewardItem, and TopArenaConfigs, which indexes rows by Level. Rows enter through LoadConfig or
 * through Unity deserialization, and the serialization callbacks copy them between _configList and
 * the dictionary. TopArenaConfigs also exposes that list, which changes only when those callbacks
 * run.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class TopArenaConfig
{
    [SerializeField]
    private int _level;
    [SerializeField]
    private int _levelName;
    [SerializeField]
    private int _minPoints;
    [SerializeField]
    private int _maxPoints;
    [SerializeField]
    private RewardItem[] _rewardItem;
    [SerializeField]
    private int _ratioK;

    public int Level
    {
        get
        {
            return _level;
        }
        set
        {
            _level = value;
        }
    }

    public int LevelName
    {
        get
        {
            return _levelName;
        }
        set
        {
            _levelName = value;
        }
    }

    public int MinPoints
    {
        get
        {
            return _minPoints;
        }
        set
        {
            _minPoints = value;
        }
    }

    public int MaxPoints
    {
        get
        {
            return _maxPoints;
        }
        set
        {
            _maxPoints = value;
        }
    }


    public RewardItem[] RewardItem
    {
        get
        {
            return _rewardItem;
        }
        set
        {
            _rewardItem = value;
        }
    }

    public int RatioK
    {
        get
        {
            return _ratioK;
        }
        set
        {
            _ratioK = value;
        }
    }

    /// <summary>
    /// Overwrites the whole reward array with the parsed result; earlier entries are not merged in.
    /// </summary>
    public void ParseRewardItem(string text)
    {
        _rewardItem = ConfigLoader.ParseArrayOfStruct<RewardItem>(text);
    }
}

[System.Serializable]
public class TopArenaConfigs : ISerializationCallbackReceiver
{
    //params
    private Dictionary<int, TopArenaConfig> _configs;
    [SerializeField]
    private List<TopArenaConfig> _configList;
    //constructors
    public TopArenaConfigs()
    {
    }
    //interface
    public void LoadConfig(string path)
    {
        // The key member here is Level, which OnAfterDeserialize also uses, so GetConfigById and
        // FindConfigById take a level number rather than a separate id.
        _configs = ConfigLoader.Load<int, TopArenaConfig>(path, "Level");
    }
    public TopArenaConfig GetConfigById(int id)
    {
        TopArenaConfig config = null;
        _configs.TryGetValue(id, out config);
        if (Global.DEBUG)
        {
            if (config == null)
                Debug.LogWarning("Failed to find TopArenaConfig config for: " + id);
        }
        return config;
    }
    public TopArenaConfig FindConfigById(int id)
    {
        TopArenaConfig config = null;
        _configs.TryGetValue(id, out config);
        return config;
    }
    public Dictionary<int, TopArenaConfig> Configs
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
        _configs = new Dictionary<int, TopArenaConfig>();
        for(int i = 0; i < _configList.Count; i++)
        {
            // A repeated Level in the list makes Add throw.
            _configs.Add(_configList[i].Level, _configList[i]);
        }
    }
    public void OnBeforeSerialize()
    {
        _configList = new List<TopArenaConfig>();
        _configList.AddRange(_configs.Values);
    }
    #endregion
    /// <summary>
    /// Returns the serialized list itself. After LoadConfig and before the next OnBeforeSerialize,
    /// it does not reflect the loaded dictionary.
    /// </summary>
    public List<TopArenaConfig> ConfigList
    {
        get
        {
            return _configList;
        }
    }
}
