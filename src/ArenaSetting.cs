/*
 * Holds one arena settings row: limits, costs, counts and level values as ints, plus three list
 * columns. Those three arrive as text and are filled by the Parse methods. AddTimesCost becomes
 * the int array ConfigLoader.Split returns for ';'-separated text. Injury and VictoryReward become
 * struct arrays built by ConfigLoader.ParseArrayOfStruct. ArenaSettings keys rows by ConfigID.
 */
using UnityEngine;

/// <summary>
/// 竞技场配置 config
/// </summary>
[System.Serializable]
public class ArenaSetting
{
    [SerializeField]
    private int _configID;
    [SerializeField]
    private int _timeLimit;
    [SerializeField]
    private int[] _addTimesCost;
    [SerializeField]
    private int _fightNowCost;
    [SerializeField]
    private int _fightCount;
    [SerializeField]
    private int _cDTime;
    [SerializeField]
    private int _defendLogCount;
    [SerializeField]
    private int _level;
    [SerializeField]
    private int _useLevel;
    [SerializeField]
    private InjuryDescription[] _injury;
    [SerializeField]
    private RewardItem[] _victoryReward;
    [SerializeField]
    private int _awardCondition;

    /// <summary>
    /// Replaces the whole cost array with what ConfigLoader.Split returns for text split on ';'. A
    /// second call overwrites the array rather than appending to it.
    /// </summary>
    public void ParseAddTimesCost(string text)
    {
        _addTimesCost = ConfigLoader.Split(text, ';');
    }

    /// <summary>
    /// Replaces Injury with the parsed array, where each entry pairs a value with a description ID.
    /// </summary>
    public void ParseInjury(string text)
    {
        _injury = ConfigLoader.ParseArrayOfStruct<InjuryDescription>(text);
    }

    /// <summary>
    /// Replaces VictoryReward with the RewardItem array parsed from text.
    /// </summary>
    public void ParseVictoryReward(string text)
    {
        _victoryReward = ConfigLoader.ParseArrayOfStruct<RewardItem>(text);
    }

    public int ConfigID
    {
        get { return _configID; }
        set { _configID = value; }
    }

    public int TimeLimit
    {
        get { return _timeLimit; }
        set { _timeLimit = value; }
    }

    public int[] AddTimesCost
    {
        get { return _addTimesCost; }
        set { _addTimesCost = value; }
    }

    public int FightNowCost
    {
        get { return _fightNowCost; }
        set { _fightNowCost = value; }
    }

    public int FightCount
    {
        get { return _fightCount; }
        set { _fightCount = value; }
    }

    public int CDTime
    {
        get { return _cDTime; }
        set { _cDTime = value; }
    }

    public int DefendLogCount
    {
        get { return _defendLogCount; }
        set { _defendLogCount = value; }
    }

    public int Level
    {
        get { return _level; }
        set { _level = value; }
    }

    public int UseLevel
    {
        get { return _useLevel; }
        set { _useLevel = value; }
    }

    public InjuryDescription[] Injury
    {
        get { return _injury; }
        set { _injury = value; }
    }

    public RewardItem[] VictoryReward
    {
        get { return _victoryReward; }
        set { _victoryReward = value; }
    }

    public int AwardCondition
    {
        get { return _awardCondition; }
        set { _awardCondition = value; }
    }

    /// <summary>
    /// Two public int fields under [System.Serializable], so Unity can store an array of these
    /// inside the serialized row.
    /// </summary>
    [System.Serializable]
    public struct InjuryDescription
    {
        public int value;
        public int descriptionId;
    }

}
