/*
 * One serialized destiny fight row, read only through getters. DestinyMgr.StartFight builds the
 * enemy from EnemyId, EnemyStage and EnemySkill, and fights it in LevelId under TimeLimit.
 */
using UnityEngine;

[System.Serializable]
public class DestinyFightConfig
{
    [SerializeField]
    private int _id;
    [SerializeField]
    private int _levelId;
    [SerializeField]
    private int _timeLimit;
    [SerializeField]
    private int _enemyId;
    [SerializeField]
    private int _enemyStage;
    [SerializeField]
    private int _enemySkill;
    [SerializeField]
    private RewardItem[] _reward;

    public int Id
    {
        get { return _id; }
    }

    /// <summary>
    /// The level the fight is fought in.
    /// </summary>
    public int LevelId
    {
        get { return _levelId; }
    }

    public int TimeLimit
    {
        get { return _timeLimit; }
    }

    /// <summary>
    /// Used both as the battle enemy's id and as the key for that enemy's starting growth level in
    /// the character table.
    /// </summary>
    public int EnemyId
    {
        get { return _enemyId; }
    }

    public int EnemyStage
    {
        get { return _enemyStage; }
    }

    public int EnemySkill
    {
        get { return _enemySkill; }
    }

    /// <summary>
    /// What a win gives.
    /// </summary>
    public RewardItem[] Reward
    {
        // DestinyMgr copies these into its reward list only when the fight is won.
        get { return _reward; }
    }
}
