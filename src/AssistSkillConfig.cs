/*
 * Holds one assist skill row: its Id, a skill ID and the needed girl IDs parsed from ';'-separated
 * text, plus static helpers that pack an index and a level into one number.
 */
using UnityEngine;

/// <summary>
/// 助战技能表 config
/// </summary>
[System.Serializable]
public class AssistSkillConfig
{
    [SerializeField]
    private int _id;
    [SerializeField]
    private int _skillId;
    [SerializeField]
    private int[] _needGirl;

    /// <summary>
    /// Index 3 with level 5 gives 305, and GetIndex(305) returns 3 by integer division. The round
    /// trip holds only for levels 0 to 99: index 3 with level 100 gives 400, which reads back as
    /// index 4.
    /// </summary>
    public static int GetConfigId(int index, int level)
    {
        return index * 100 + level;
    }

    public static int GetIndex(int id)
    {
        return id / 100;
    }

    public void ParseNeedGirl(string text)
    {
        _needGirl = ConfigLoader.Split(text, ';');
    }

    public int Id
    {
        get { return _id; }
        set { _id = value; }
    }

    public int SkillId
    {
        get { return _skillId; }
        set { _skillId = value; }
    }

    public int[] NeedGirl
    {
        get { return _needGirl; }
        set { _needGirl = value; }
    }
}
