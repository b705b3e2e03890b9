/*
 * Holds one arena reward row: the rank range from MinRank to MaxRank, inclusive at both ends, and
 * the arena points, money and soul tied to it. Fields are private and serialized by Unity.
 * ArenaConfigs keys rows by ID and finds the row for a rank by testing these ranges.
 */
using UnityEngine;

/// <summary>
/// 竞技场奖励 config
/// </summary>
[System.Serializable]
public class ArenaConfig
{
    [SerializeField]
    private int _iD;
    [SerializeField]
    private int _minRank;
    [SerializeField]
    private int _maxRank;
    [SerializeField]
    private int _arenaPoint;
    [SerializeField]
    private int _money;
    [SerializeField]
    private int _soul;

    public int ID
    {
        get { return _iD; }
        set { _iD = value; }
    }

    public int MinRank
    {
        get { return _minRank; }
        set { _minRank = value; }
    }

    public int MaxRank
    {
        get { return _maxRank; }
        set { _maxRank = value; }
    }

    public int ArenaPoint
    {
        get { return _arenaPoint; }
        set { _arenaPoint = value; }
    }

    public int Money
    {
        get { return _money; }
        set { _money = value; }
    }

    public int Soul
    {
        get { return _soul; }
        set { _soul = value; }
    }

}
