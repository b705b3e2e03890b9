/*
 * Holds one butterfly settings row as serializable ints. These are a time limit, a cooldown and
 * its clearing cost, start and end times, a required level, maximum and minimum numbers, reward
 * base, extra and factor, a defend log count, a use level and a money value. Each private field is
 * marked [SerializeField] for Unity and exposed through a plain get/set property with no checks.
 */
using UnityEngine;

/// <summary>
/// 神秘蝴蝶杀配置 config
/// </summary>
[System.Serializable]
public class ButterflySetting
{
    /// <summary>
    /// ButterflySettings uses ConfigId as its dictionary key, so the value must be unique across
    /// rows or the rebuild after deserialization throws.
    /// </summary>
    [SerializeField]
    private int _configId;
    [SerializeField]
    private int _timeLimit;
    [SerializeField]
    private int _cDTime;
    [SerializeField]
    private int _clearCDCost;
    [SerializeField]
    private int _startTime;
    [SerializeField]
    private int _endTime;
    [SerializeField]
    private int _requireLevel;
    [SerializeField]
    private int _maxNumer;
    [SerializeField]
    private int _minNumber;
    [SerializeField]
    private int _rewardBase;
    [SerializeField]
    private int _rewardExtra;
    [SerializeField]
    private int _rewardFactor;
    [SerializeField]
    private int _defendLogCount;
    [SerializeField]
    private int _useLevel;
    [SerializeField]
    private int _butterFlyMoney;

    /// <summary>
    /// Setters change the row object that ButterflySettings hands out by reference, so an edit made
    /// here is seen by every later lookup of the same ID.
    /// </summary>
    public int ConfigId
    {
        get { return _configId; }
        set { _configId = value; }
    }

    public int TimeLimit
    {
        get { return _timeLimit; }
        set { _timeLimit = value; }
    }

    public int CDTime
    {
        get { return _cDTime; }
        set { _cDTime = value; }
    }

    public int ClearCDCost
    {
        get { return _clearCDCost; }
        set { _clearCDCost = value; }
    }

    public int StartTime
    {
        get { return _startTime; }
        set { _startTime = value; }
    }

    public int EndTime
    {
        get { return _endTime; }
        set { _endTime = value; }
    }

    public int RequireLevel
    {
        get { return _requireLevel; }
        set { _requireLevel = value; }
    }

    public int MaxNumer
    {
        get { return _maxNumer; }
        set { _maxNumer = value; }
    }

    public int MinNumber
    {
        get { return _minNumber; }
        set { _minNumber = value; }
    }

    public int RewardBase
    {
        get { return _rewardBase; }
        set { _rewardBase = value; }
    }

    public int RewardExtra
    {
        get { return _rewardExtra; }
        set { _rewardExtra = value; }
    }

    public int RewardFactor
    {
        get { return _rewardFactor; }
        set { _rewardFactor = value; }
    }

    public int DefendLogCount
    {
        get { return _defendLogCount; }
        set { _defendLogCount = value; }
    }

    public int UseLevel
    {
        get { return _useLevel; }
        set { _useLevel = value; }
    }

    public int ButterFlyMoney
    {
        get { return _butterFlyMoney; }
        set { _butterFlyMoney = value; }
    }
}
