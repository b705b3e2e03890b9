//宠物技能详细信息
public class PetLocalSkillInfo
{
    int _skillID;//技能ID
    int _state;//技能状态 0已激活 1未激活不可升级 2可升级
    int _activateLevel;//激活等级
    int _updateLevel;//下一级升级等级
    int _skillLevel;//技能等级

    //技能ID
    public int SkillID
    {
        get
        {
            return this._skillID;
        }
        set
        {
            this._skillID = value;
        }
    }

    //1未激活不可升级 2可升级
    public int State
    {
        get
        {
            return this._state;
        }
        set
        {
            this._state = value;
        }
    }
    //激活等级
    public int ActivateLevel
    {
        get
        {
            return this._activateLevel;
        }

        set
        {
            this._activateLevel = value;
        }
    }

    //下一级升级等级
    public int UpdateLevelNext
    {
        get
        {
            return this._updateLevel;
        }

        set
        {
            this._updateLevel = value;
        }
    }

    //技能等级
    public int SkillLevel
    {
        get
        {
            return this._skillLevel;
        }

        set
        {
            this._skillLevel = value;
        }
    }

    /// <summary>
    /// Forwards to UpDatePetSkillInfo, so construction and later refreshes set the same five
    /// fields.
    /// </summary>
    public PetLocalSkillInfo(int skillID,int state, int activateLevel, int updateLevel, int skillLevel)
    {
        UpDatePetSkillInfo(skillID, state, activateLevel, updateLevel, skillLevel);
    }
 
    /// <summary>
    /// Overwrites all five fields with no range check, so the state is stored even if it is not one
    /// of the codes listed on _state.
    /// </summary>
    public void UpDatePetSkillInfo(int skillID, int state, int activateLevel, int updateLevel, int skillLevel)
    {
        this._skillID = skillID;
        this._state = state;
        this._activateLevel = activateLevel;
        // The updateLevel argument is read back through UpdateLevelNext, not through a property
        // named after it.
        this._updateLevel = updateLevel;
        this._skillLevel = skillLevel;
    }
}
