/*
 * Holds one welfare reward entry: its id, a main and sub group pair, description, condition and
 * fight ability strings, a reward list and a claim state. Every field is exposed through a plain
 * get/set property with no checks. The constructor forwards to UpdateInfo, so the same method
 * fills a new object and refreshes an existing one in place.
 */
using System.Collections.Generic;
using UnityEngine;
public class RechargeWelfareInfo
{
    private CampRewardState _rewardState;
    private int _id;
    private int _mainGroup;
    private int _subGrop;
    private string _des;
    private string _condition;
    private List<CampBaseReward> _rewardInfo;
    private string _fightAbility;

    /// <summary>
    /// The parameter order differs from the field order; mainGroup and subGrop come after
    /// rewardInfo.
    /// </summary>
    public RechargeWelfareInfo(int id, string des, List<CampBaseReward> rewardInfo, int mainGroup, int subGrop, CampRewardState rewardSate, string condition
        ,string fightAbility)
    {
        UpdateInfo(id, des, rewardInfo, mainGroup, subGrop, rewardSate,condition,fightAbility);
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

    public string condition
    {
        get
        {
            return _condition;
        }
        set
        {
            _condition = value;
        }
    }

    public string FightAbility
    {
        get
        {
            return _fightAbility;
        }
        set
        {
            _fightAbility = value;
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

    public void UpdateInfo(int id, string des, List<CampBaseReward> rewardInfo, int mainGroup, int subGrop, CampRewardState rewardSate, string condition,
        string fightAbility)
    {
        _id = id;
        _des = des;
        // The list is stored by reference, so later changes made by the caller to that list show
        // up through RewardInfo.
        _rewardInfo = rewardInfo;
        _mainGroup = mainGroup;
        _subGrop = subGrop;
        _rewardState = rewardSate;
        _condition = condition;
        _fightAbility = fightAbility;
    }
}
