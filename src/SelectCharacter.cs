using DataProtoType;

/// <summary>
/// One entry of the character picker: the player's progress on the character plus the picker's
/// own selection and limit state.
/// </summary>
public class SelectCharacter
{
    private int _charId;
    private int _resourceId;
    private bool _isUnlock;
    private int _stageLevel;
    private int _growthLevel;
    private float _chipProgress;
    private CharacterExtra _extra;
    private CharacterRarity _rarity;
    private SelectState _state = SelectState.UnSelect;
    private bool _isExceedMaxSelectCount;
    private bool _isExceedRarityCharacterMaxSelectCount;

    /// <summary>
    /// growthLevel is the configured starting growth level, which also gives the rarity.
    /// </summary>
    public SelectCharacter(int charId, int resourceId, bool isUnlock, int stageLevel, int growthLevel, float chipProgress, CharacterExtra extra)
    {
        _charId = charId;
        _resourceId = resourceId;
        _isUnlock = isUnlock;
        _stageLevel = stageLevel;
        _growthLevel = growthLevel;
        _chipProgress = chipProgress;
        _extra = extra;
        _rarity = (CharacterRarity)growthLevel;
    }

    public int CharId
    {
        get { return _charId; }
    }

    public bool IsUnlock
    {
        get { return _isUnlock; }
        set { _isUnlock = value; }
    }

    public int StageLevel
    {
        get { return _stageLevel; }
        set { _stageLevel = value; }
    }

    public int GrowthLevel
    {
        get { return _growthLevel; }
        set { _growthLevel = value; }
    }

    /// <summary>
    /// 碎片收集进度, 1 means enough pieces to unlock.
    /// </summary>
    public float ChipProgress
    {
        get { return _chipProgress; }
        set { _chipProgress = value; }
    }

    public CharacterExtra Extra
    {
        get { return _extra; }
    }

    public CharacterRarity Rarity
    {
        get { return _rarity; }
    }

    public SelectState State
    {
        get { return _state; }
        set { _state = value; }
    }

    public bool IsExceedMaxSelectCount
    {
        get { return _isExceedMaxSelectCount; }
        set { _isExceedMaxSelectCount = value; }
    }

    public bool IsExceedRarityCharacterMaxSelectCount
    {
        get { return _isExceedRarityCharacterMaxSelectCount; }
        set { _isExceedRarityCharacterMaxSelectCount = value; }
    }

    /// <summary>
    /// Unlocked, not used elsewhere and still alive.
    /// </summary>
    public bool IsValid
    {
        get { return _isUnlock && !_extra.isUsed && _extra.hp > 0; }
    }

    /// <summary>
    /// Valid and not greyed out by a selection cap.
    /// </summary>
    public bool IsSelectable
    {
        get { return IsValid && !_isExceedMaxSelectCount && !_isExceedRarityCharacterMaxSelectCount; }
    }

    /// <summary>
    /// Resets the player's progress and the selection state; the extra info stays, as it belongs
    /// to the picker's configuration.
    /// </summary>
    public void Clear()
    {
        _isUnlock = false;
        _stageLevel = 0;
        _chipProgress = 0;
        _state = SelectState.UnSelect;
        _isExceedMaxSelectCount = false;
        _isExceedRarityCharacterMaxSelectCount = false;
    }
}
