/// <summary>
/// The little a prepare or result screen shows of one fighter.
/// </summary>
public class FighterMin
{
    /// <summary>
    /// The id is looked up in the character config by GetPortraitResId, so it is a character id.
    /// </summary>
    private int _id;
    private int _stage;
    private int _growthLevel;
    private float _fightPower;
    /// <summary>
    /// The soul effect and soul level have no getters; they are kept so that Set(FighterMin) copies
    /// them along with the rest.
    /// </summary>
    private int _soulEffectId;
    private int _soulLevel;

    public int Id
    {
        get { return _id; }
    }

    public int Stage
    {
        get { return _stage; }
    }

    public int GrowthLevel
    {
        get { return _growthLevel; }
    }

    public float FightPower
    {
        get { return _fightPower; }
    }

    public void Set(int id, int stage, int growthLevel, float fightPower, int soulEffectId, int soulLevel)
    {
        _id = id;
        _stage = stage;
        _growthLevel = growthLevel;
        _fightPower = fightPower;
        _soulEffectId = soulEffectId;
        _soulLevel = soulLevel;
    }

    /// <summary>
    /// Copies all six fields by value, which lets FighterGroup.DeepClone and SetFigherInfo hold
    /// fighters that are apart from the source.
    /// </summary>
    public void Set(FighterMin src)
    {
        Set(src._id, src._stage, src._growthLevel, src._fightPower, src._soulEffectId, src._soulLevel);
    }

    /// <summary>
    /// The resource id of the fighter's character, for its portrait.
    /// </summary>
    public int GetPortraitResId()
    {
        CharacterConfig config = Singleton<ConfigManager>.Instance.Character.GetConfigById(_id);
        // An id with no character config gives resource id 0.
        return config == null ? 0 : config.ResourceId;
    }

    public void Clear()
    {
        Set(0, 0, 0, 0, 0, 0);
    }
}
