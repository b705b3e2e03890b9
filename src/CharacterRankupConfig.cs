using UnityEngine;

[System.Serializable]
public class CharacterRankupConfig
{
    [SerializeField]
    private int _id;
    [SerializeField]
    private int[] _skillList;

    public int Id
    {
        get { return _id; }
    }

    /// <summary>
    /// The skills the character has at this stage.
    /// </summary>
    public int[] SkillList
    {
        get { return _skillList; }
    }

    /// <summary>
    /// Packs character id and stage as characterId * 100 + stage: character 1001 at stage 2 gives
    /// 100102.
    /// </summary>
    public static int GetConfigId(int characterId, int stage)
    {
        return characterId * 100 + stage;
    }
}
