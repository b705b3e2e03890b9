/*
 * Defines TitleConfig, a serializable record of ten int fields plus one CharacterAttributesMin
 * value, and TitleConfigs, which indexes records by Id. LoadConfig fills the dictionary directly.
 * Unity serialization goes through _configList instead, and the two callbacks keep that list in
 * step with the dictionary. Lookups read the dictionary without a null check, so one of those fill
 * paths must run first.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class TitleConfig
{
    [SerializeField]
    private int _id;
    [SerializeField]
    private int _titleName;
    [SerializeField]
    private int _titleDesc;
    [SerializeField]
    private int _conditionID;
    [SerializeField]
    private int _achieveType;
    [SerializeField]
    private int _resourceType;
    [SerializeField]
    private int _tagID;
    [SerializeField]
    private int _tagName;
    /// <summary>
    /// This class defines no parse method for this field, so it is set only through the Proper
    /// property or by serialization.
    /// </summary>
    [SerializeField]
    private CharacterAttributesMin _proper;
    [SerializeField]
    private int _resourceID;
    [SerializeField]
    private int _showID;

    public int Id
    {
        get
        {
            return _id;
        }
        set
        {
            _id = value;
        }
    }

    /// <summary>
    /// TitleName, TitleDesc and TagName are stored as ints, not as text.
    /// </summary>
    public int TitleName
    {
        get
        {
            return _titleName;
        }
        set
        {
            _titleName = value;
        }
    }

    public int TitleDesc
    {
        get
        {
            return _titleDesc;
        }
        set
        {
            _titleDesc = value;
        }
    }

    public int ConditionID
    {
        get
        {
            return _conditionID;
        }
        set
        {
            _conditionID = value;
        }
    }

    public int AchieveType
    {
        get
        {
            return _achieveType;
        }
        set
        {
            _achieveType = value;
        }
    }

    public int ResourceType
    {
        get
        {
            return _resourceType;
        }
        set
        {
            _resourceType = value;
        }
    }

    public int TagID
    {
        get
        {
            return _tagID;
        }
        set
        {
            _tagID = value;
        }
    }

    public int TagName
    {
        get
        {
            return _tagName;
        }
        set
        {
            _tagName = value;
        }
    }


    public CharacterAttributesMin Proper
    {
        get
        {
            return _proper;
        }
        set
        {
            _proper = value;
        }
    }


    public int ResourceID
    {
        get
        {
            return _resourceID;
        }
        set
        {
            _resourceID = value;
        }
    }

    public int ShowID
    {
        get
        {
            return _showID;
        }
        set
        {
            _showID = value;
        }
    }
}

[System.Serializable]
public class TitleConfigs : ISerializationCallbackReceiver
{
    //params
    private Dictionary<int, TitleConfig> _configs;
    [SerializeField]
    private List<TitleConfig> _configList;
    //constructors
    public TitleConfigs()
    {
    }
    //interface
    public void LoadConfig(string path)
    {
        // "Id" matches the property that OnAfterDeserialize keys on, so loaded and deserialized
        // tables agree on their keys.
        _configs = ConfigLoader.Load<int, TitleConfig>(path, "Id");
    }
    public TitleConfig GetConfigById(int id)
    {
        TitleConfig config = null;
        _configs.TryGetValue(id, out config);
        if (config == null && Global.DEBUG)
            Debug.LogWarning("Failed to find TitleConfig config for: " + id);
        return config;
    }
    public TitleConfig FindConfigById(int id)
    {
        TitleConfig config = null;
        _configs.TryGetValue(id, out config);
        return config;
    }
    /// <summary>
    /// Returns the live dictionary rather than a copy, so changes made by callers affect later
    /// lookups and the next OnBeforeSerialize.
    /// </summary>
    public Dictionary<int, TitleConfig> Configs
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
        _configs = new Dictionary<int, TitleConfig>();
        for(int i = 0; i < _configList.Count; i++)
        {
            // Keys come from each entry's Id, and a repeated Id makes Add throw.
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }
    public void OnBeforeSerialize()
    {
        _configList = new List<TitleConfig>();
        // Dictionary enumeration order is not guaranteed, so the rebuilt list may not keep the
        // order it had when it was deserialized.
        _configList.AddRange(_configs.Values);
    }
    #endregion
}
