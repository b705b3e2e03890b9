/*
 * Holds one entry of the charge-day activity as a plain mutable record. NewContinueChargeDayMgr
 * builds one entry per campaign item, later overwrites entries in place through UpdateInfo, and
 * sorts its list by Index. The constructor and UpdateInfo set the same eleven fields, so an entry
 * refreshed in place ends up the same as a freshly built one.
 */
using System.Collections.Generic;

/// <summary>
/// 红点活动信息
/// </summary>
public class ChrageInfo
{

    /// <summary>
    /// Kept as a string but used as a number: the manager parses it with int.TryParse when sorting,
    /// so "10" sorts after "3", and text that does not parse counts as 0.
    /// </summary>
    private string _index = "";  // 排序 	    
    private int _id = 0;
    private int _mainGroup = 0;
    private int _subGrop = 0;
    private string _des = "";
    /// <summary>
    /// The reward and target lists are stored by reference, not copied, so later changes to the
    /// lists the caller passed in show through this entry.
    /// </summary>
    private List<CampBaseReward> _rewardInfo;
    private CampRewardState _rewardState;
    private List<TextTargetSystem> _targetSystem;
    private string _specialZhenLingId;
    private string _specialKnifeId;
    /// <summary>
    /// Filled by the manager with the campaign item's CampSubPanelType cast to int.
    /// </summary>
    private int _type;

    public ChrageInfo(int id, string des, List<CampBaseReward> rewardInfo, CampRewardState rewardState, List<TextTargetSystem> targetSystem,
        int mainGroup, int subGrop, string index, int type, string specialKnifeId = null, string specialZhenLingId = null)
    {
        UpdateInfo(id, des, rewardInfo, rewardState, targetSystem, mainGroup, subGrop, index, type, specialKnifeId, specialZhenLingId);
    }

    public int Type
    {
        get
        {
            return _type;
        }
        set
        {
            _type = value;
        }
    }

    public string Index
    {
        get
        {
            return _index;
        }
        set
        {
            _index = value;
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
    /// Overwrites every field, including the two optional ids, so calling it without the last two
    /// arguments resets SpecialKnifeId and SpecialZhenLingId to null rather than keeping the old
    /// values. The manager passes the campaign's Ext3 as specialKnifeId and Ext4 as
    /// specialZhenLingId, in that order.
    /// </summary>
    public void UpdateInfo(int id, string des, List<CampBaseReward> rewardInfo, CampRewardState rewardState,
        List<TextTargetSystem> targetSystem, int mainGroup, int subGrop, string index, int type, 
        string specialKnifeId = null, string specialZhenLingId = null)
    {
        _id = id;
        _des = des;
        _rewardInfo = rewardInfo;
        _rewardState = rewardState;
        _targetSystem = targetSystem;
        _mainGroup = mainGroup;
        _subGrop = subGrop;
        _specialKnifeId = specialKnifeId;
        _specialZhenLingId = specialZhenLingId;
        _index = index;
        _type = type;
    }
}
