/// <summary>
/// A passive skill and its level, as listed on a skill or handed to a pet.
/// </summary>
[System.Serializable]
public struct PassiveSkillConfig
{
    public PassiveSkillConfig(int id, int level)
    {
        this.id = id;
        this.level = level;
    }

    public int id;
    public int level;
}
