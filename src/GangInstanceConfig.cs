using UnityEngine;

[System.Serializable]
public class GangInstanceConfig
{
    [SerializeField]
    private int _id;
    [SerializeField]
    private int _name;
    [SerializeField]
    private int _bossId;
    [SerializeField]
    private int _dayTimes;
    [SerializeField]
    private int _killReward;
    [SerializeField]
    private int[] _rewardItem;

    public int Id
    {
        get { return _id; }
    }

    public int Name
    {
        get { return _name; }
    }

    /// <summary>
    /// The monster the instance's players fight.
    /// </summary>
    public int BossId
    {
        get { return _bossId; }
    }

    /// <summary>
    /// Tries a player has each day.
    /// </summary>
    public int DayTimes
    {
        get { return _dayTimes; }
    }

    /// <summary>
    /// The gang contribution for the kill.
    /// </summary>
    public int KillReward
    {
        get { return _killReward; }
    }

    /// <summary>
    /// The items the instance can give.
    /// </summary>
    public int[] RewardItem
    {
        get { return _rewardItem; }
    }
}
