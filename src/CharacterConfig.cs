/*
 * Holds one character row: identity and display IDs, rank and type values, base combat stats, SP
 * and MP recovery values, and several list columns. Scalar columns are set through the properties.
 * List columns arrive as text and are filled by the Parse methods, which split ';'-separated ints
 * or build struct arrays through ConfigLoader. ParseTrainingBuff also rescales each entry's
 * maxPercent from a percent to a fraction. Helpers then read the parsed data to map a type number
 * to CharacterSpecialType, flag hidden characters and list training buff IDs.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// 角色 config
/// </summary>
[System.Serializable]
public class CharacterConfig
{
    /// <summary>
    /// Every field is private and marked [SerializeField] so Unity stores it. The public properties
    /// below are plain pass-throughs with no validation.
    /// </summary>
    [SerializeField]
    private int _id;
    [SerializeField]
    private int _level;
    [SerializeField]
    private int _description;
    [SerializeField]
    private int _resourceId;
    [SerializeField]
    private int _name;
    [SerializeField]
    private int _piecesId;
    [SerializeField]
    private int _piecesCount;
    [SerializeField]
    private int _startRank;
    [SerializeField]
    private int _isHide;
    [SerializeField]
    private int _characterType;
    [SerializeField]
    private int _sex;
    [SerializeField]
    private int _maxRank;
    /// <summary>
    /// Filled by ParseFriendShip; FriendshipId further down is a separate array with its own
    /// parser.
    /// </summary>
    [SerializeField]
    private int[] _friendShip;
    [SerializeField]
    private int _growthLevel;
    [SerializeField]
    private int _hp;
    [SerializeField]
    private int _atk;
    [SerializeField]
    private int _def;
    [SerializeField]
    private int _sta;
    [SerializeField]
    private int _crit;
    [SerializeField]
    private int _tough;
    [SerializeField]
    private int _mpRecoverSpeed;
    [SerializeField]
    private int _hurtMpRecover;
    [SerializeField]
    private int _dashSpCostPct;
    [SerializeField]
    private int _spRecoverInterval;
    [SerializeField]
    private int _spRecoverSpeedPct;
    [SerializeField]
    private int _floatingValue;
    [SerializeField]
    private int[] _equipId;
    [SerializeField]
    private int[] _soulAbilityId;
    /// <summary>
    /// SkillDescription entries are stored as parsed. TrainingBuff entries hold maxPercent already
    /// divided by 100 once ParseTrainingBuff has run.
    /// </summary>
    [SerializeField]
    private SkillDescription[] _skillDescription;
    [SerializeField]
    private int _supportAbilityId;
    [SerializeField]
    private TrainingBuff[] _trainingBuff;
    [SerializeField]
    private int[] _collocationCharId;
    [SerializeField]
    private int _storyDesId;
    [SerializeField]
    private int _featureDesId;
    [SerializeField]
    private int _skillConnectDesId;
    [SerializeField]
    private int _breachItemId;
    [SerializeField]
    private int[] _friendshipId;
    [SerializeField]
    private int _titleID;
    [SerializeField]
    private int _restrain;

    public int Id
    {
        get { return _id; }
        set { _id = value; }
    }

    public int Level
    {
        get { return _level; }
        set { _level = value; }
    }

    public int Description
    {
        get { return _description; }
        set { _description = value; }
    }

    public int ResourceId
    {
        get { return _resourceId; }
        set { _resourceId = value; }
    }

    public int Name
    {
        get { return _name; }
        set { _name = value; }
    }

    public int PiecesId
    {
        get { return _piecesId; }
        set { _piecesId = value; }
    }

    public int PiecesCount
    {
        get { return _piecesCount; }
        set { _piecesCount = value; }
    }

    public int StartRank
    {
        get { return _startRank; }
        set { _startRank = value; }
    }

    public int IsHide
    {
        get { return _isHide; }
        set { _isHide = value; }
    }

    public int CharacterType
    {
        get { return _characterType; }
        set { _characterType = value; }
    }

    public int Sex
    {
        get { return _sex; }
        set { _sex = value; }
    }

    public int MaxRank
    {
        get { return _maxRank; }
        set { _maxRank = value; }
    }

    public int[] FriendShip
    {
        get { return _friendShip; }
        set { _friendShip = value; }
    }

    public int GrowthLevel
    {
        get { return _growthLevel; }
        set { _growthLevel = value; }
    }

    public int Hp
    {
        get { return _hp; }
        set { _hp = value; }
    }

    public int Atk
    {
        get { return _atk; }
        set { _atk = value; }
    }

    public int Def
    {
        get { return _def; }
        set { _def = value; }
    }

    public int Sta
    {
        get { return _sta; }
        set { _sta = value; }
    }

    public int Crit
    {
        get { return _crit; }
        set { _crit = value; }
    }

    public int Tough
    {
        get { return _tough; }
        set { _tough = value; }
    }

    public int MpRecoverSpeed
    {
        get { return _mpRecoverSpeed; }
        set { _mpRecoverSpeed = value; }
    }

    public int HurtMpRecover
    {
        get { return _hurtMpRecover; }
        set { _hurtMpRecover = value; }
    }

    public int DashSpCostPct
    {
        get { return _dashSpCostPct; }
        set { _dashSpCostPct = value; }
    }

    public int SpRecoverInterval
    {
        get { return _spRecoverInterval; }
        set { _spRecoverInterval = value; }
    }

    public int SpRecoverSpeedPct
    {
        get { return _spRecoverSpeedPct; }
        set { _spRecoverSpeedPct = value; }
    }

    public int FloatingValue
    {
        get { return _floatingValue; }
        set { _floatingValue = value; }
    }

    public int[] EquipId
    {
        get { return _equipId; }
        set { _equipId = value; }
    }

    public int[] SoulAbilityId
    {
        get { return _soulAbilityId; }
        set { _soulAbilityId = value; }
    }

    public SkillDescription[] SkillDescription
    {
        get { return _skillDescription; }
        set { _skillDescription = value; }
    }

    public int SupportAbilityId
    {
        get { return _supportAbilityId; }
        set { _supportAbilityId = value; }
    }

    public TrainingBuff[] TrainingBuff
    {
        get { return _trainingBuff; }
        set { _trainingBuff = value; }
    }

    public int[] CollocationCharId
    {
        get { return _collocationCharId; }
        set { _collocationCharId = value; }
    }

    public int StoryDesId
    {
        get { return _storyDesId; }
        set { _storyDesId = value; }
    }

    public int FeatureDesId
    {
        get { return _featureDesId; }
        set { _featureDesId = value; }
    }

    public int SkillConnectDesId
    {
        get { return _skillConnectDesId; }
        set { _skillConnectDesId = value; }
    }

    public int BreachItemId
    {
        get { return _breachItemId; }
        set { _breachItemId = value; }
    }

    public int[] FriendshipId
    {
        get { return _friendshipId; }
        set { _friendshipId = value; }
    }

    public int TitleID
    {
        get { return _titleID; }
        set { _titleID = value; }
    }

    public int Restrain
    {
        get { return _restrain; }
        set { _restrain = value; }
    }

    /// <summary>
    /// True only when the raw IsHide value is exactly 1; 0, 2 or any other value reads as not
    /// hidden. Unlike IsHide, it has no setter.
    /// </summary>
    public bool IsHide1
    {
        get { return _isHide == 1; }

    }
    /// <summary>
    /// Each Parse method assigns a fresh array from ConfigLoader to its field, so calling one twice
    /// keeps only the result of the last call.
    /// </summary>
    public void ParseFriendShip(string text)
    {
        _friendShip = ConfigLoader.Split(text, ';');
    }



    public void ParseEquipId(string text)
    {
        _equipId = ConfigLoader.Split(text, ';');
    }

    public void ParseSoulAbilityId(string text)
    {
        _soulAbilityId = ConfigLoader.Split(text, ';');
    }

    public void ParseSkillDescription(string text)
    {
        _skillDescription = ConfigLoader.ParseArrayOfStruct<SkillDescription>(text);
    }

    /// <summary>
    /// Converts each maxPercent from a percent to a fraction after parsing, so 25 becomes 0.25. The
    /// text is reparsed on every call, so calling again with the same text still yields 0.25, not
    /// 0.0025.
    /// </summary>
    public void ParseTrainingBuff(string text)
    {
        _trainingBuff = ConfigLoader.ParseArrayOfStruct<TrainingBuff>(text);
        for (int i = 0; i < _trainingBuff.Length; i++)
        {
            // Writing through the array index updates the stored element in place, which a foreach
            // loop variable could not do.
            _trainingBuff[i].maxPercent *= 0.01f;
        }
    }

    public void ParseCollocationCharId(string text)
    {
        _collocationCharId = ConfigLoader.Split(text, ';');
    }

    public void ParseFriendshipId(string text)
    {
        _friendshipId = ConfigLoader.Split(text, ';');
    }

    /// <summary>
    /// Maps the numeric type to CharacterSpecialType: 1 is Power, 2 is Skill, 3 is Control and 4 is
    /// Extreme. Any other value, such as 0 or 5, yields None. Being static, it works on a raw
    /// number without a config instance.
    /// </summary>
    public static CharacterSpecialType GetCharacterSpecialType(int type)
    {
        CharacterSpecialType specialType = CharacterSpecialType.None;
        switch (type)
        {
            case 1:
                specialType = CharacterSpecialType.Power;
                break;
            case 2:
                specialType = CharacterSpecialType.Skill;
                break;
            case 3:
                specialType = CharacterSpecialType.Control;
                break;
            case 4:
                specialType = CharacterSpecialType.Extreme;
                break;
            default:
                break;
        }
        return specialType;
    }

    /// <summary>
    /// Collects the buffId of every training buff entry in array order into a new list, so callers
    /// can change the list without touching the config. An empty buff array gives an empty list.
    /// </summary>
    public List<int> GetTrainingBuffIdList(int charId)
    {
        var idList = new List<int>();

        for (int i = 0; i < _trainingBuff.Length; i++)
        {
            idList.Add(_trainingBuff[i].buffId);
        }
        return idList;
    }

}
