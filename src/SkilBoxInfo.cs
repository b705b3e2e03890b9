//宠物技能盒子数据
public class SkilBoxInfo
{
    //盒子ID
    int _boxId;
    //是否激活
    int _isActive;
    //是否装备
    int _isEquipment;
    //技能ID
    int _skillId;
    //需要宠物等级
    int _needLevel;
    //技能等级
    int _skillLevel;
    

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

    public int BoxId
    {
        get
        {
            return this._boxId;
        }
        set
        {
            this._boxId = value;
        }
    }

    /// <summary>
    /// Kept as an int, not a bool, and the class does not restrict its values, so callers decide
    /// what counts as active.
    /// </summary>
    public int IsActive
    {
        get
        {
            return this._isActive;
        }

        set
        {
            this._isActive = value;
        }
    }

    /// <summary>
    /// Uses the same int-as-flag form as IsActive, with no check on the value.
    /// </summary>
    public int IsEquipment
    {
        get
        {
            return this._isEquipment;
        }
        set
        {
            this._isEquipment = value;
        }
    }

    public int SkillId
    {
        get
        {
            return this._skillId;
        }

        set
        {
            this._skillId = value;
        }
    }

    public int NeedLevel
    {
        get
        {
            return this._needLevel;
        }

        set
        {
            this._needLevel = value;
        }
    }

    /// <summary>
    /// Forwards to UpDateSkiiBox, so a new box and a refreshed box are set the same way.
    /// </summary>
    public SkilBoxInfo(int boxId,int isActive,int isEquipment,int skillId,int needLevel, int skillLevel)
    {
        UpDateSkiiBox(boxId, isActive, isEquipment, skillId, needLevel, skillLevel);
    }

    /// <summary>
    /// Overwrites all six fields in one call, in the same argument order as the constructor. Since
    /// every argument is an int, the compiler will not catch swapped arguments such as boxId and
    /// skillId.
    /// </summary>
    public void UpDateSkiiBox(int boxId, int isActive, int isEquipment, int skillId, int needLevel, int skillLevel)
    {
        this._boxId = boxId;
        this._isActive = isActive;
        this._isEquipment = isEquipment;
        this._skillId = skillId;
        this._needLevel = needLevel;
        this._skillLevel = skillLevel;
    }
}
