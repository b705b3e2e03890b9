/*
 * Holds one entry of an accumulation activity: its id, description, rewards, reward state and
 * group numbers, plus a progress pair of numerator and denominator. The constructor only forwards
 * to UpdateInfo, so building an entry and refreshing one in place set the same fields. A holder
 * can therefore reuse an instance when new data arrives instead of replacing it.
 */
using System.Collections.Generic;

/// <summary>
/// 累计活动信息
/// </summary>
public class LeijiInfo
{
    private int _id;
    private int _mainGroup = 0;
    private int _subGrop = 0;
    private string _des;
    /// <summary>
    /// Stored by reference, so this entry sees any later edits to the list that was passed in.
    /// </summary>
    private List<CampBaseReward> _rewardInfo;
    private CampRewardState _rewardState;
    /// <summary>
    /// Progress is stored as two raw ints with no check between them. Both start at 0 and the
    /// denominator can stay 0, so any code that divides by it needs its own guard.
    /// </summary>
    private int _numerator = 0; //分子
    private int _denominator = 0; //分母
    private List<TextTargetSystem> _targetSystem;
    private string _specialZhenLingId;
    private string _specialKnifeId;

    public LeijiInfo(int id, string des, List<CampBaseReward> rewardInfo, CampRewardState rewardState, int numerator, int denominator
        , List<TextTargetSystem> targetSystem, int mainGroup, int subGrop, string specialKnifeId = null, string specialZhenLingId = null)
    {
        UpdateInfo(id, des, rewardInfo, rewardState, numerator, denominator, targetSystem, mainGroup, subGrop,specialKnifeId,specialZhenLingId);
    }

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

    public int MainGroup
    {
        get
        {
            return _mainGroup;
        }

        set
        {
            _mainGroup = value;
        }
    }

    public int SubGrop
    {
        get
        {
            return _subGrop;
        }

        set
        {
            _subGrop = value;
        }
    }

    public string Des
    {
        get
        {
            return _des;
        }

        set
        {
            _des = value;
        }
    }

    public List<CampBaseReward> RewardInfo
    {
        get
        {
            return _rewardInfo;
        }

        set
        {
            _rewardInfo = value;
        }
    }

    public int Numerator
    {
        get
        {
            return _numerator;
        }

        set
        {
            _numerator = value;
        }
    }
    public CampRewardState RewardState
    {
        get
        {
            return _rewardState;
        }

        set
        {
            _rewardState = value;
        }
    }

    public int Denominator
    {
        get
        {
            return _denominator;
        }

        set
        {
            _denominator = value;
        }
    }

    public List<TextTargetSystem> TargetSystem
    {
        get
        {
            return _targetSystem;
        }

        set
        {
            _targetSystem = value;
        }
    }

    public string SpecialZhenLingId
    {
        get
        {
            return _specialZhenLingId;
        }

        set
        {
            _specialZhenLingId = value;
        }
    }

    public string SpecialKnifeId
    {
        get
        {
            return _specialKnifeId;
        }

        set
        {
            _specialKnifeId = value;
        }
    }

    /// <summary>
    /// Replaces every field at once, in the same argument order as the constructor. Leaving out the
    /// two optional ids sets them to null instead of keeping the earlier values. Nothing is
    /// validated, so a numerator above the denominator is stored as given.
    /// </summary>
    public void UpdateInfo(int id, string des, List<CampBaseReward> rewardInfo, CampRewardState rewardState,
        int numerator, int denominator, List<TextTargetSystem> targetSystem, int mainGroup, int subGrop, 
        string specialKnifeId = null, string specialZhenLingId = null)
    {
        _id = id;
        _des = des;
        _rewardInfo = rewardInfo;
        _rewardState = rewardState;
        _numerator = numerator;
        _denominator = denominator;
        _targetSystem = targetSystem;
        _mainGroup = mainGroup;
        _subGrop = subGrop;
        _specialKnifeId = specialKnifeId;
        _specialZhenLingId = specialZhenLingId;
    }
}
