/*
 * Defines UnlimitFightConfig, a serializable record with opponent, boss, level and timing values,
 * and UnlimitFightConfigs, which indexes records by Id. The Parse methods fill several array
 * fields from text: the int arrays go through ConfigLoader.Split with ';' and the opponents go
 * through ParseArrayOfStruct. The container loads through ConfigLoader.Load or rebuilds from
 * _configList after Unity deserialization, and it writes the dictionary back to that list before
 * serialization.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class UnlimitFightConfig
{
    [SerializeField]
    private int _id;
    [SerializeField]
    private int _order;
    /// <summary>
    /// Each element pairs a charId with a stage, and ParseOpponent fills the array.
    /// </summary>
    [SerializeField]
    private CharacterInfo[] _opponent;
    [SerializeField]
    private int _backId;
    [SerializeField]
    private int _needItem;
    [SerializeField]
    private int _normalLevelId;
    [SerializeField]
    private int _specialLevelId;
    /// <summary>
    /// ParseNormalBossId fills this array, and SpecialBossId below is filled the same way by its
    /// own parse method.
    /// </summary>
    [SerializeField]
    private int[] _normalBossId;
    [SerializeField]
    private int[] _specialBossId;
    [SerializeField]
    private int _growRatio;
    [SerializeField]
    private int _startValue;
    /// <summary>
    /// MinChallengeTime and MaxChallengeTime are stored as given, and this class does no range
    /// checking between them.
    /// </summary>
    [SerializeField]
    private int _minChallengeTime;
    [SerializeField]
    private int _maxChallengeTime;
    [SerializeField]
    private int _freeTime;
    [SerializeField]
    private int _battleTime;
    [SerializeField]
    private int[] _rewardPreview;
    /// <summary>
    /// ParseRecommendFightAbility fills this from semicolon-separated text.
    /// </summary>
    [SerializeField]
    private int[] _recommendFightAbility;
    [SerializeField]
    private int _baseRatio;
    [SerializeField]
    private int _levelRatio;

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

    public int Order
    {
        get
        {
            return _order;
        }
        set
        {
            _order = value;
        }
    }


    /// <summary>
    /// Unity serializes only public or SerializeField fields of a serializable struct, so charId
    /// and stage must keep one of these for Opponent to survive serialization.
    /// </summary>
    [System.Serializable]
    public struct CharacterInfo
    {
        public int charId;
        public int stage;
    }
    
    /// <summary>
    /// Returns the array itself, so changing its elements changes this config's data.
    /// </summary>
    public CharacterInfo[] Opponent
    {
        get
        {
            return _opponent;
        }
        set
        {
            _opponent = value;
        }
    }

    public int BackId
    {
        get
        {
            return _backId;
        }
        set
        {
            _backId = value;
        }
    }

    public int NeedItem
    {
        get
        {
            return _needItem;
        }
        set
        {
            _needItem = value;
        }
    }

    public int NormalLevelId
    {
        get
        {
            return _normalLevelId;
        }
        set
        {
            _normalLevelId = value;
        }
    }

    public int SpecialLevelId
    {
        get
        {
            return _specialLevelId;
        }
        set
        {
            _specialLevelId = value;
        }
    }


    public int[] NormalBossId
    {
        get
        {
            return _normalBossId;
        }
        set
        {
            _normalBossId = value;
        }
    }

    public int[] SpecialBossId
    {
        get
        {
            return _specialBossId;
        }
        set
        {
            _specialBossId = value;
        }
    }

    public int GrowRatio
    {
        get
        {
            return _growRatio;
        }
        set
        {
            _growRatio = value;
        }
    }

    public int StartValue
    {
        get
        {
            return _startValue;
        }
        set
        {
            _startValue = value;
        }
    }

    public int MinChallengeTime
    {
        get
        {
            return _minChallengeTime;
        }
        set
        {
            _minChallengeTime = value;
        }
    }

    public int MaxChallengeTime
    {
        get
        {
            return _maxChallengeTime;
        }
        set
        {
            _maxChallengeTime = value;
        }
    }

    public int FreeTime
    {
        get
        {
            return _freeTime;
        }
        set
        {
            _freeTime = value;
        }
    }

    public int BattleTime
    {
        get
        {
            return _battleTime;
        }
        set
        {
            _battleTime = value;
        }
    }


    public int[] RewardPreview
    {
        get
        {
            return _rewardPreview;
        }
        set
        {
            _rewardPreview = value;
        }
    }


    public int[] RecommendFightAbility
    {
        get
        {
            return _recommendFightAbility;
        }
        set
        {
            _recommendFightAbility = value;
        }
    }

    public int BaseRatio
    {
        get
        {
            return _baseRatio;
        }
        set
        {
            _baseRatio = value;
        }
    }

    public int LevelRatio
    {
        get
        {
            return _levelRatio;
        }
        set
        {
            _levelRatio = value;
        }
    }

    /// <summary>
    /// Replaces the array with the ints split from text on ';'. NormalBossId, SpecialBossId and
    /// RewardPreview use the same pattern.
    /// </summary>
    public void ParseRecommendFightAbility(string text)
    {
        _recommendFightAbility = ConfigLoader.Split(text, ';');
    }

    /// <summary>
    /// Replaces any previous opponent array rather than appending to it.
    /// </summary>
    public void ParseOpponent(string text)
    {
        _opponent = ConfigLoader.ParseArrayOfStruct<CharacterInfo>(text);
    }

    public void ParseNormalBossId(string text)
    {
        _normalBossId = ConfigLoader.Split(text, ';');
    }

    public void ParseSpecialBossId(string text)
    {
        _specialBossId = ConfigLoader.Split(text, ';');
    }

    public void ParseRewardPreview(string text)
    {
        _rewardPreview = ConfigLoader.Split(text, ';');
    }
}

[System.Serializable]
public class UnlimitFightConfigs : ISerializationCallbackReceiver
{
    //params
    private Dictionary<int, UnlimitFightConfig> _configs;
    [SerializeField]
    private List<UnlimitFightConfig> _configList;
    //constructors
    public UnlimitFightConfigs()
    {
    }
    //interface
    public void LoadConfig(string path)
    {
        // "Id" matches the member that OnAfterDeserialize keys on.
        _configs = ConfigLoader.Load<int, UnlimitFightConfig>(path, "Id");
    }
    public UnlimitFightConfig GetConfigById(int id)
    {
        UnlimitFightConfig config = null;
        _configs.TryGetValue(id, out config);
        // Warns only when Global.DEBUG is on and nothing matched; the null result is the same as
        // from FindConfigById.
        if (Global.DEBUG)
        {
            if (config == null)
                Debug.LogWarning("Failed to find UnlimitFightConfig config for: " + id);
        }
        return config;
    }
    public UnlimitFightConfig FindConfigById(int id)
    {
        UnlimitFightConfig config = null;
        _configs.TryGetValue(id, out config);
        return config;
    }
    /// <summary>
    /// Returns the live dictionary, not a copy, so caller edits reach lookups and the next
    /// OnBeforeSerialize.
    /// </summary>
    public Dictionary<int, UnlimitFightConfig> Configs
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
        _configs = new Dictionary<int, UnlimitFightConfig>();
        for(int i = 0; i < _configList.Count; i++)
        {
            // For example, list entries with Id 10, 11 and 10 add the first two, then Add throws
            // on the second 10 and leaves the dictionary holding only those two.
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }
    public void OnBeforeSerialize()
    {
        _configList = new List<UnlimitFightConfig>();
        // List order follows dictionary enumeration, which the dictionary does not guarantee.
        _configList.AddRange(_configs.Values);
    }
    #endregion
}
