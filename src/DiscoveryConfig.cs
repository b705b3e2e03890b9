/*
 * Serialized discovery row. DiscoveryMgr reads the one with id 1, and DiscoveryPanel divides
 * ConsumeTime by 60 for its text.
 */
using UnityEngine;

[System.Serializable]
public class DiscoveryConfig
{
    [SerializeField]
    private int _id;
    [SerializeField]
    private int _consumeTime;
    [SerializeField]
    private int _tresureChance;
    [SerializeField]
    private int _chanceMaxAttack;
    [SerializeField]
    private int _tresureChanceMax;

    public int Id
    {
        get { return _id; }
    }

    /// <summary>
    /// In seconds; for example, 1800 is shown as 30.
    /// </summary>
    public int ConsumeTime
    {
        get { return _consumeTime; }
    }

    public int TresureChance
    {
        get { return _tresureChance; }
    }

    public int ChanceMaxAttack
    {
        get { return _chanceMaxAttack; }
    }

    public int TresureChanceMax
    {
        get { return _tresureChanceMax; }
    }
}
