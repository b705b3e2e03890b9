/*
 * Keeps one SelectCharacter entry per configured character, held both in a sortable list and in a
 * dictionary keyed by character id, and copies the main player's unlock, growth, stage and shard
 * progress into those entries as player events arrive. A screen calls one of the two Init
 * overloads to set the show type, single or multi mode, the selection caps, the per-character
 * extra info and a starting selection. SelectCharacter and UnselectCharacter then keep the
 * selected id list, a count of selections at SR rarity or higher, and per-entry limit flags in
 * step, and raise events for the UI. The list is re-sorted whenever the show type, the sorting
 * mode or character data changes, so an index from GetCharacterIndex holds only until the next
 * sort. The parameterless Init builds the entries, and until then the player-event handlers skip
 * every id because the dictionary is empty.
 */
using DataProtoType;
using System;
using System.Collections.Generic;
using UnityEngine;

public class SelectCharacterMgr : GameSystem
{
    /// <summary>
    /// Default for both the multi-select cap and the rarity cap, used by the Init overloads and the
    /// field initialisers.
    /// </summary>
    public const int MAX_MULTISELECT = 3;
    /// <summary>
    /// Only orders pairs of unlocked characters (see SortCharacterUnlock): Id sorts by id
    /// ascending, FightAbility sorts by fight ability descending.
    /// </summary>
    public enum SortingMode
    {
        Id = 0,
        FightAbility,
        Count
    }

    private SortingMode _curSortingMode;
    public SortingMode CurSortingMode
    {
        get
        {
            return _curSortingMode;
        }
        set
        {
            // Setting the same mode again does nothing. A new mode re-sorts the list and raises
            // InitSelectCharacterListEvent so listeners rebuild from the new order.
            if (_curSortingMode == value)
            {
                return;
            }

            _curSortingMode = value;
            _characterList.Sort(SortCharacter);

            if (InitSelectCharacterListEvent != null)
            {
                InitSelectCharacterListEvent();
            }
        }
    }

    public event Callback InitSelectCharacterListEvent;
    public event Callback<SelectCharacter> SelectCharacterInfoChangedEvent;
    /// <summary>
    /// Carries the character id and its new state, once for each successful select or unselect.
    /// </summary>
    public event Callback<int, SelectState> SelectCharacterChangedEvent;
    /// <summary>
    /// Raised after OnExceedMultiSelectLimit has updated every entry's limit flags.
    /// </summary>
    public event Callback ExceedMultiSelectLimitChangedEvent;
    /// <summary>
    /// Carries Selected, which is -1 when nothing is selected.
    /// </summary>
    public event Callback<int> SelectionConfirmedEvent;

    private SelectCharacterShowType _showType;
    /// <summary>
    /// Only the Init overloads change this, and SortCharacter reads it to choose between used-first
    /// and unlock-only ordering.
    /// </summary>
    public SelectCharacterShowType ShowType
    {
        get
        {
            return _showType;
        }
        private set
        {
            if (_showType != value)
            {
                _showType = value;
            }
        }
    }

    /// <summary>
    /// When true the selection cap is 1 and the per-entry limit flags are never refreshed by select
    /// or unselect.
    /// </summary>
    private bool _isSingleSelect = true;
    public bool IsSingleSelect
    {
        get
        {
            return _isSingleSelect;
        }
    }

    private List<SelectCharacter> _characterList = new List<SelectCharacter>();
    public List<SelectCharacter> CharacterList
    {
        get
        {
            return _characterList;
        }
    }

    /// <summary>
    /// Holds the same SelectCharacter instances as _characterList, so changes made through either
    /// are seen by both.
    /// </summary>
    private Dictionary<int, SelectCharacter> _characterDic = new Dictionary<int, SelectCharacter>();
    /// <summary>
    /// Entries here are separate copies, so SetCharactersExtraInfo never changes them.
    /// </summary>
    private List<CharacterExtra> _defaultFilterList = new List<CharacterExtra>();
    public List<CharacterExtra> DefaultFilterList
    {
        get
        {
            return _defaultFilterList;
        }
    }

    private bool _isEnableCloseBtn = true;
    public bool IsEnableCloseBtn
    {
        get
        {
            return _isEnableCloseBtn;
        }
    }

    public SelectCharacterMgr()
    {
        // subscribe events
        MainPlayer player = GameManager.Instance.MainPlayer;
        player.OnCharacterListReceivedEvent += OnCharacterListReceived;
        player.OnCharacterInfoChangedEvent += OnCharacterInfoChanged;
        player.OnCharacterAttributeChangedEvent += OnCharacterAttributeChanged;
        player.OnCharacterPieceCountChangedEvent += OnCharacterPieceCountChanged;
    }

    public override void Destroy()
    {
        GameManager gameMgr = GameManager.Instance;
        // With no GameManager there is no MainPlayer to detach from, so the handlers are left as
        // they are.
        if (gameMgr == null)
        {
            return;
        }

        // unsubscribe events
        MainPlayer player = gameMgr.MainPlayer;
        player.OnCharacterListReceivedEvent -= OnCharacterListReceived;
        player.OnCharacterInfoChangedEvent -= OnCharacterInfoChanged;
        player.OnCharacterAttributeChangedEvent -= OnCharacterAttributeChanged;
        player.OnCharacterPieceCountChangedEvent -= OnCharacterPieceCountChanged;
    }

    public override void Init()
    {
        // init character list
        InitSelectCharacterList();
    }

    public override void OnLogout()
    {
        // Entries stay in the list and dictionary for reuse after the next login; only their own
        // state is cleared, and the selected id list is not touched.
        for (int i = 0; i < _characterList.Count; i++)
        {
            SelectCharacter selectCharacter = _characterList[i];
            selectCharacter.Clear();
        }
    }

    private void InitSelectCharacterList()
    {
        // Entries are added in config order. That order lasts only until the first sort.
        List<CharacterConfig> charConfigList = ConfigManager.Instance.Character.CharacterList;
        for (int i = 0, count = charConfigList.Count; i < count; i++)
        {
            CharacterConfig charConfig = charConfigList[i];
            CharacterExtra extra = new CharacterExtra
            {
                charId = charConfig.Id,
                isUsed = false,
                hp = 1f
            };
            // Characters hidden by config start as used, and DefaultFilterList keeps its own copy of
            // their extra, so that the reset in SetCharactersExtraInfo leaves it as it was.
            if (charConfig.IsHide1)
            {
                extra.isUsed = true;
                _defaultFilterList.Add(new CharacterExtra { charId = extra.charId, isUsed = true, hp = extra.hp });
            }
            SelectCharacter selectCharacter = new SelectCharacter(charConfig.Id, charConfig.ResourceId, false, 0, charConfig.GrowthLevel, 0, extra);
            _characterList.Add(selectCharacter);
            // Dictionary.Add throws if two config entries share an id.
            _characterDic.Add(selectCharacter.CharId, selectCharacter);
        }
    }

    /// <summary>
    /// Returns null for an id not in config. The warning is logged only in debug builds.
    /// </summary>
    public SelectCharacter GetSelectCharacter(int id)
    {
        SelectCharacter selectCharacter = null;
        if (_characterDic.TryGetValue(id, out selectCharacter))
        {
            return selectCharacter;
        }

        if (Global.DEBUG)
        {
            Debug.LogWarning(string.Format("Failed to find SelectCharacter:{0}", id));
        }

        return null;
    }

    /// <summary>
    /// Ids the player owns but config lacks are skipped. A locked character shows shard progress
    /// and stage 0, and an unlocked one shows its stage and zero progress. No event is raised and
    /// no sort happens here.
    /// </summary>
    private void OnCharacterListReceived()
    {
        MainPlayer player = GameManager.Instance.MainPlayer;

        List<Character> characters = player.CharacterList;
        for (int i = 0; i < characters.Count; i++)
        {
            Character character = characters[i];
            SelectCharacter selectCharacter = null;
            if (!_characterDic.TryGetValue(character.Info.CharId, out selectCharacter))
            {
                continue;
            }

            selectCharacter.IsUnlock = character.IsUnlocked;
            selectCharacter.GrowthLevel = character.GrowthLevel;
            if (!selectCharacter.IsUnlock)
            {
                selectCharacter.ChipProgress = MainPlayer.GetCollectedPiecesPercent(selectCharacter.CharId);
                selectCharacter.StageLevel = 0;
            }
            else
            {
                selectCharacter.StageLevel = character.Info.StageLevel;
                selectCharacter.ChipProgress = 0;
            }
        }
    }

    /// <summary>
    /// Applies the same locked and unlocked rules as OnCharacterListReceived. It raises the info
    /// event before re-sorting, so listeners see the list still in its old order.
    /// </summary>
    private void OnCharacterInfoChanged(Character character, CharacterChangedType type)
    {
        SelectCharacter selectCharacter = null;
        if (!_characterDic.TryGetValue(character.Info.CharId, out selectCharacter))
        {
            return;
        }

        selectCharacter.IsUnlock = character.IsUnlocked;
        if (!selectCharacter.IsUnlock)
        {
            selectCharacter.ChipProgress = MainPlayer.GetCollectedPiecesPercent(selectCharacter.CharId);
            selectCharacter.StageLevel = 0;
        }
        else
        {
            selectCharacter.ChipProgress = 0;
            selectCharacter.StageLevel = character.Info.StageLevel;
        }

        selectCharacter.GrowthLevel = character.GrowthLevel;

        if (SelectCharacterInfoChangedEvent != null)
        {
            SelectCharacterInfoChangedEvent(selectCharacter);
        }

        _characterList.Sort(SortCharacter);
    }

    private void OnCharacterAttributeChanged(Character character, int changeType)
    {
        // Attributes can only change the order in FightAbility mode, and only when fight ability
        // actually moved. Otherwise the sort is skipped.
        if (_curSortingMode != SortingMode.FightAbility)
        {
            return;
        }

        if (character.FightAbilityDelta == 0)
        {
            return;
        }
        _characterList.Sort(SortCharacter);
    }

    private void OnCharacterPieceCountChanged(int charId)
    {
        SelectCharacter selectCharacter = null;
        if (!_characterDic.TryGetValue(charId, out selectCharacter))
        {
            return;
        }

        // Shard progress only matters for locked characters, because unlocked ones keep
        // ChipProgress at 0.
        if (selectCharacter.IsUnlock)
        {
            return;
        }

        float oldPercent = selectCharacter.ChipProgress;
        selectCharacter.ChipProgress = MainPlayer.GetCollectedPiecesPercent(charId);

        if (oldPercent != selectCharacter.ChipProgress)
        {
            if (SelectCharacterInfoChangedEvent != null)
            {
                SelectCharacterInfoChangedEvent(selectCharacter);
            }
        }

        // Re-sorts even when the percent is unchanged, because ShowAllHideUsedLimit orders locked
        // characters by progress.
        _characterList.Sort(SortCharacter);
    }

    /// <summary>
    /// Resets every entry to hp 1, not used and state None, then copies in the supplied entries by
    /// character id. Ids not in the dictionary are ignored, and a null or empty list leaves every
    /// entry reset.
    /// </summary>
    private void SetCharactersExtraInfo(List<CharacterExtra> characterExtraList)
    {
        // clear all extra info
        for (int i = 0; i < _characterList.Count; i++)
        {
            SelectCharacter selectCharacter = _characterList[i];
            selectCharacter.Extra.hp = 1f;
            if (selectCharacter.Extra.isUsed)
            {
                selectCharacter.Extra.isUsed = false;
            }
            selectCharacter.Extra.state = CharacterExtraState.None;
        }

        if (characterExtraList == null || characterExtraList.Count == 0)
        {
            return;
        }

        // init extra info
        for (int i = 0; i < characterExtraList.Count; i++)
        {
            SelectCharacter selectCharacter = null;
            if (_characterDic.TryGetValue(characterExtraList[i].charId, out selectCharacter))
            {
                selectCharacter.Extra.isUsed = characterExtraList[i].isUsed;
                selectCharacter.Extra.hp = characterExtraList[i].hp;
                selectCharacter.Extra.state = characterExtraList[i].state;
            }
        }
    }

    /// <summary>
    /// maxRarityCharacterCount caps selections at SR or higher, and it has an effect only when it
    /// is below maxMultiSelectCount.
    /// </summary>
    public void Init(
        SelectCharacterShowType type,
        List<int> selectedList = null,
        List<CharacterExtra> extraList = null,
        bool isEnableCloseBtn = true,
        bool isSingleSelected = true,
        int maxRarityCharacterCount = MAX_MULTISELECT,
        int maxMultiSelectCount = MAX_MULTISELECT)
    {
        _maxMultiSelectCount = maxMultiSelectCount;

        ShowType = type;
        _isSingleSelect = isSingleSelected;
        _maxRarityCharacterCount = maxRarityCharacterCount;

        // The caller's ids are copied first, because UnselectAll empties _selectedList and the
        // caller may have passed SelectedList itself.
        _tempSelectedList.Clear();
        if (selectedList != null)
        {
            _tempSelectedList.AddRange(selectedList);
        }
        // Extra info must be in place before sorting, because SortByUsed reads isUsed.
        SetCharactersExtraInfo(extraList);
        _characterList.Sort(SortCharacter);

        // The new mode and caps are already set here, so each UnselectCharacter call sees the new
        // limits. It also brings _selectedRarityCharacterCount back to 0 for entries that were
        // selected.
        UnselectAll();

        // Any flags left over from the unselect pass are wiped, so the selection below starts from
        // a clean state.
        ClearLimitState();
        // Ids go through SelectCharacter in order, so ids over the cap are dropped. For example,
        // single mode with [5, 7] selects only 5.
        SelectCharacters(_tempSelectedList);

        _isEnableCloseBtn = isEnableCloseBtn;

        if (InitSelectCharacterListEvent != null)
        {
            InitSelectCharacterListEvent();
        }
    }

    /// <summary>
    /// Same sequence as the list overload, but with at most one starting id, where 0 means no
    /// selection. It does not touch _tempSelectedList.
    /// </summary>
    public void Init(
        SelectCharacterShowType type,
        int selectedId,
        List<CharacterExtra> extraList = null,
        bool isEnableCloseBtn = true,
        bool isSingleSelect = true,
        int maxSupperCaptainCount = MAX_MULTISELECT,
        int maxMultiSelectCount = MAX_MULTISELECT)
    {
        _maxMultiSelectCount = maxMultiSelectCount;

        ShowType = type;
        _isSingleSelect = isSingleSelect;
        _maxRarityCharacterCount = maxSupperCaptainCount;

        SetCharactersExtraInfo(extraList);
        _characterList.Sort(SortCharacter);

        UnselectAll();

        ClearLimitState();

        if (selectedId != 0)
        {
            SelectCharacter(selectedId);
        }

        _isEnableCloseBtn = isEnableCloseBtn;

        if (InitSelectCharacterListEvent != null)
        {
            InitSelectCharacterListEvent();
        }
    }

    private List<int> _selectedList = new List<int>();
    public List<int> SelectedList
    {
        get
        {
            return _selectedList;
        }
    }

    /// <summary>
    /// In multi mode this is the earliest selected id still selected, and it is -1 when nothing is
    /// selected.
    /// </summary>
    public int Selected
    {
        get
        {
            return _selectedList.Count != 0 ? _selectedList[0] : -1;
        }
    }

    public bool IsCharacterSelected(int id)
    {
        return _selectedList.Contains(id);
    }

    private List<int> _tempSelectedList = new List<int>();
    private int _selectedRarityCharacterCount = 0;
    private int _maxRarityCharacterCount = MAX_MULTISELECT;
    private int _maxMultiSelectCount = MAX_MULTISELECT;

    /// <summary>
    /// True exactly when the count equals the cap, for example 3 selected with a cap of 3.
    /// </summary>
    public bool IsExceedMultiSelectLimit
    {
        get
        {
            return _selectedList.Count == _maxMultiSelectCount;
        }
    }

    /// <summary>
    /// For example, with a rarity cap of 1 and a multi cap of 3, one SR selection makes this true.
    /// With both caps at 3 it is never true, and the multi cap alone applies.
    /// </summary>
    public bool IsExceedRarityCharacterMaxSelectLimit
    {
        get
        {
            return _maxRarityCharacterCount < _maxMultiSelectCount && _selectedRarityCharacterCount == _maxRarityCharacterCount;
        }
    }

    /// <summary>
    /// This is the check that refuses new selections. The rarity cap is not part of it; that cap
    /// only feeds the per-entry flags set in OnExceedMultiSelectLimit.
    /// </summary>
    public bool IsExceedSelectLimit
    {
        get
        {
            return _selectedList.Count == (_isSingleSelect ? 1 : _maxMultiSelectCount);
        }
    }

    /// <summary>
    /// Unknown ids are not selectable. Otherwise the entry's own IsSelectable decides.
    /// </summary>
    public bool IsCharacterSelectable(int charId)
    {
        SelectCharacter selectCharacter = null;
        if (!_characterDic.TryGetValue(charId, out selectCharacter))
        {
            return false;
        }

        return selectCharacter.IsSelectable;
    }

    public bool SelectCharacter(int id)
    {
        // Passing IsCharacterSelectable means the id is in the dictionary, so the lookup below
        // always finds an entry.
        if (IsExceedSelectLimit || IsCharacterSelected(id) || !IsCharacterSelectable(id))
        {
            return false;
        }

        SelectCharacter selectCharacter = null;
        _characterDic.TryGetValue(id, out selectCharacter);
        selectCharacter.State = SelectState.Select;

        // Each SR-or-higher selection counts toward the rarity cap, and UnselectCharacter takes it
        // off again.
        if (selectCharacter.Rarity >= DataProtoType.CharacterRarity.CharacterRarity_SR)
        {
            _selectedRarityCharacterCount++;
        }
        _selectedList.Add(id);

        if (SelectCharacterChangedEvent != null)
        {
            SelectCharacterChangedEvent(id, SelectState.Select);
        }

        // Queues a resource preload for the selected character at its current stage level.
        Singleton<ActorResourceManager>.Instance.AddPreLoadTask(id, selectCharacter.StageLevel);

        if (!_isSingleSelect)
        {
            // Flags are refreshed only when a cap has just been reached. For example, the third
            // pick under a cap of 3 marks every unselected valid entry.
            if (IsExceedMultiSelectLimit || IsExceedRarityCharacterMaxSelectLimit)
            {
                OnExceedMultiSelectLimit();
            }
        }

        return true;
    }



    public bool UnselectCharacter(int id)
    {
        if (!IsCharacterSelected(id))
        {
            return false;
        }

        // The limit state is read before the change so flags are refreshed only when a cap stops
        // being reached. For example, 3 selected under a cap of 3 drops to 2, and the flags clear.
        bool isBeforeExceedMultiSelectLimit = IsExceedMultiSelectLimit;
        bool isBeforeExceedRarityCharacterMaxSelectLimit = IsExceedRarityCharacterMaxSelectLimit;

        SelectCharacter selectCharacter = null;
        _characterDic.TryGetValue(id, out selectCharacter);
        selectCharacter.State = SelectState.UnSelect;

        if (selectCharacter.Rarity >= DataProtoType.CharacterRarity.CharacterRarity_SR)
        {
            _selectedRarityCharacterCount--;
        }
        _selectedList.Remove(id);

        if (SelectCharacterChangedEvent != null)
        {
            SelectCharacterChangedEvent(id, SelectState.UnSelect);
        }

        if (!_isSingleSelect)
        {
            if (isBeforeExceedMultiSelectLimit && !IsExceedMultiSelectLimit || isBeforeExceedRarityCharacterMaxSelectLimit && !IsExceedRarityCharacterMaxSelectLimit)
            {
                OnExceedMultiSelectLimit();
            }
        }

        return true;
    }

    private void ClearLimitState()
    {
        // Clears both limit flags on every entry, writing only where a flag is set.
        for (int i = 0; i < _characterList.Count; i++)
        {
            SelectCharacter selectCharacter = _characterList[i];
            if (selectCharacter.IsExceedMaxSelectCount)
            {
                selectCharacter.IsExceedMaxSelectCount = false;
            }
            if (selectCharacter.IsExceedRarityCharacterMaxSelectCount)
            {
                selectCharacter.IsExceedRarityCharacterMaxSelectCount = false;
            }
        }
    }

    private void OnExceedMultiSelectLimit()
    {
        // Both limits are read once, so every entry is judged against the same state.
        bool isExceedMultiSelectLimit = IsExceedMultiSelectLimit;
        bool isExceedRarityCharacterMaxSelectLimit = IsExceedRarityCharacterMaxSelectLimit;

        for (int i = 0; i < _characterList.Count; i++)
        {
            SelectCharacter SelectCharacter = _characterList[i];
            // Invalid entries keep whatever flags they have.
            if (!SelectCharacter.IsValid)
            {
                continue;
            }

            if (isExceedMultiSelectLimit && SelectCharacter.State == SelectState.UnSelect)
            {
                SelectCharacter.IsExceedMaxSelectCount = true;
            }
            else if (!isExceedMultiSelectLimit && SelectCharacter.IsExceedMaxSelectCount)
            {
                SelectCharacter.IsExceedMaxSelectCount = false;
            }

            // The rarity flag is set or cleared only on SR-or-higher entries, because only those
            // count toward the rarity cap.
            if (SelectCharacter.Rarity >= DataProtoType.CharacterRarity.CharacterRarity_SR)
            {
                if (isExceedRarityCharacterMaxSelectLimit && SelectCharacter.State == SelectState.UnSelect)
                {
                    SelectCharacter.IsExceedRarityCharacterMaxSelectCount = true;
                }
                else if (!isExceedRarityCharacterMaxSelectLimit && SelectCharacter.IsExceedRarityCharacterMaxSelectCount)
                {
                    SelectCharacter.IsExceedRarityCharacterMaxSelectCount = false;
                }
            }
        }

        if (ExceedMultiSelectLimitChangedEvent != null)
        {
            ExceedMultiSelectLimitChangedEvent();
        }
    }

    public void ConfirmSelection()
    {
        // Only the first selected id is passed. In multi mode the rest stay available through
        // SelectedList.
        if (SelectionConfirmedEvent != null)
        {
            SelectionConfirmedEvent(Selected);
        }
    }

    private void UnselectAll()
    {
        // Walks backwards because each UnselectCharacter call removes the current item from
        // _selectedList.
        for (int i = _selectedList.Count - 1; i >= 0; i--)
        {
            UnselectCharacter(_selectedList[i]);
        }
    }

    private void SelectCharacters(List<int> selectedList)
    {
        if (selectedList == null)
        {
            return;
        }

        // Every id goes through SelectCharacter, so rejected ids are dropped without notice and
        // the caps apply in list order.
        for (int i = 0; i < selectedList.Count; i++)
        {
            SelectCharacter(selectedList[i]);
        }
    }

    public void ReSetSelectCharacters(List<int> selectedList, bool isNeedUnSelect = true)
    {
        // The ids are copied so a caller passing SelectedList is not emptied by UnselectAll.
        _tempSelectedList.Clear();
        if (selectedList != null)
        {
            _tempSelectedList.AddRange(selectedList);
        }
        if (isNeedUnSelect)
        {
            UnselectAll();
            SelectCharacters(_tempSelectedList);
        }
        else
        {
            // This path only replaces the id list. Entry states, the rarity count, the limit flags
            // and the events are left untouched.
            _selectedList.Clear();
            _selectedList.AddRange(_tempSelectedList);
        }
    }

    /// <summary>
    /// ShowAllHideUsedLimit and ShowUnlockHideUsedLimit put used characters last. Other show
    /// types sort by unlock only.
    /// </summary>
    private int SortCharacter(SelectCharacter a, SelectCharacter b)
    {
        if (_showType == SelectCharacterShowType.ShowAllHideUsedLimit || _showType == SelectCharacterShowType.ShowUnlockHideUsedLimit)
        {
            return SortByUsed(a, b);
        }

        return SortCharacterUnlock(a, b);
    }

    private int SortByUsed(SelectCharacter a, SelectCharacter b)
    {
        // Two used entries compare equal. List.Sort is unstable, so their relative order is not
        // fixed.
        if (a.Extra.isUsed && b.Extra.isUsed)
        {
            return 0;
        }
        else if (a.Extra.isUsed || b.Extra.isUsed)
        {
            return a.Extra.isUsed ? 1 : -1;
        }

        return SortCharacterUnlock(a, b);
    }

    /// <summary>
    /// Unlocked entries come before locked ones. Two unlocked entries are compared by id or, in
    /// FightAbility mode, by the player's Character fight ability, with the larger first.
    /// </summary>
    private int SortCharacterUnlock(SelectCharacter a, SelectCharacter b)
    {
        if (a.IsUnlock && b.IsUnlock)
        {
            if (_curSortingMode == SortingMode.Id)
            {
                return a.CharId.CompareTo(b.CharId);
            }

            MainPlayer player = GameManager.Instance.MainPlayer;
            Character cA = player.GetCharacterById(a.CharId);
            Character cB = player.GetCharacterById(b.CharId);
            // The operands are swapped to get descending order. For example, 900 against 1200 puts
            // the 1200 one first.
            return cB.FightAbility.CompareTo(cA.FightAbility);
        }
        else if (a.IsUnlock && !b.IsUnlock)
        {
            return -1;
        }
        else if (!a.IsUnlock && b.IsUnlock)
        {
            return 1;
        }

        // In ShowAllHideUsedLimit mode, locked characters with more shards come first. Those at
        // 100% or more tie-break by id, so a full 1.0 and 1.2 are not reordered by progress.
        if (_showType == SelectCharacterShowType.ShowAllHideUsedLimit)
        {
            if (a.ChipProgress >= 1 && b.ChipProgress >= 1)
            {
                return a.CharId.CompareTo(b.CharId);
            }
            else if (a.ChipProgress != b.ChipProgress)
            {
                return b.ChipProgress.CompareTo(a.ChipProgress);
            }

            return a.CharId.CompareTo(b.CharId);
        }

        return a.CharId.CompareTo(b.CharId);
    }

    public int GetCharacterIndex(int characterId)
    {
        // Returns the position in the current sorted order, or -1 if the id is absent.
        for (int i = 0; i < _characterList.Count; i++)
        {
            if (_characterList[i].CharId == characterId)
            {
                return i;
            }
        }

        if (Global.DEBUG)
        {
            Debug.LogWarning(string.Format("Failed to find character {0}!", characterId));
        }

        return -1;
    }

    /// <summary>
    /// Returns the next valid character's id after the selected one, wrapping around the list, or
    /// -1 if none is valid.
    /// </summary>
    public int GetNextCharacter(bool isForward = true)
    {
        int selectedId = Selected;
        if (selectedId == -1)
        {
            // With nothing selected, the first entry is returned without a validity check. The
            // list must not be empty here.
            return _characterList[0].CharId;
        }

        int selectedIndex = GetCharacterIndex(selectedId);
        for (int i = 0; i < _characterList.Count; i++)
        {
            selectedIndex = isForward ? selectedIndex + 1 : selectedIndex - 1;
            // Mathf.Repeat wraps the index. For example, with 5 entries, index 4 forward gives 5
            // and wraps to 0, and index 0 backward gives -1 and wraps to 4.
            selectedIndex = (int)Mathf.Repeat(selectedIndex, _characterList.Count);

            SelectCharacter character = _characterList[selectedIndex];
            // At most Count steps are taken, so the selected entry itself is checked last.
            if (character.IsValid)
            {
                return character.CharId;
            }
        }

        if (Global.DEBUG)
        {
            Debug.LogWarning(string.Format("Failed to find next character {0}!", selectedId));
        }

        return -1;
    }
}
