/*
 * Tracks the local player's base info and character roster, keeps both current from server replies
 * and item count changes, and raises events for listeners. Init subscribes to four protocol
 * messages and to item changes, and Destroy removes the same handlers. ResCharacterList rebuilds
 * the roster from the config plus the server's data, and ResCharacterInfo patches or adds single
 * characters. Player attribute messages update the stored info field by field through the
 * GetAttribute and SetAttribute pair. After each change the can-unlock list is recomputed where it
 * applies, and every character is asked to report its attribute gain, which this class forwards as
 * character and fight-ability events.
 */
using System.Collections.Generic;

/// <summary>
/// 主玩家: base info and every configured character, filled from the server's replies at game
/// start. Characters the player does not own are kept locked, so a lookup by any configured id
/// finds one.
/// </summary>
public class MainPlayer : GameSystem
{
    public event Callback OnPlayerInfoReceivedEvent;
    public event Callback<PlayerAttributeType, int> OnPlayerAttributeChangedEvent;
    public event Callback OnCharacterListReceivedEvent;
    /// <summary>
    /// Raised after ResCharacterInfo updates or adds a character, with the change type the server
    /// sent.
    /// </summary>
    public event Callback<Character, CharacterChangedType> OnCharacterInfoChangedEvent;
    public event Callback<string, string> OnCharacterNameChangedEvent;
    /// <summary>
    /// Forwarded from each character's own OnAttributeChangedEvent, which AddCharacter hooks up.
    /// </summary>
    public event Callback<Character, int> OnCharacterAttributeChangedEvent;
    public event Callback<int> OnCharacterPieceCountChangedEvent;
    /// <summary>
    /// Raised together with OnCharacterAttributeChangedEvent; its int is that character's change
    /// type.
    /// </summary>
    public event Callback<int> OnFightAbilityChangedEvent;
    public event Callback<int> OnCurCharacterChangedEvent;
    /// <summary>
    /// Receives the new list instance, and only when its contents differ from the previous ones.
    /// </summary>
    public event Callback<List<int>> OnCanUnlockCharactersChangedEvent;
    public event Callback<List<int>> OnCanStageUpCharacterChangedEvent;
    public event Callback OnNewFriendShipChangeEvent;

    /// <summary>
    /// Replaced whole by each base info reply and by logout, so a reference taken earlier stops
    /// reflecting later updates.
    /// </summary>
    private PlayerBaseInfo _playerInfo = new PlayerBaseInfo();
    /// <summary>
    /// The list keeps roster order (config order, then characters the config lacks). The dictionary
    /// indexes the same objects by CharId, and lookups read only the dictionary.
    /// </summary>
    private List<Character> _characterList = new List<Character>();
    private Dictionary<int, Character> _characterDic = new Dictionary<int, Character>();
    // piece item id -> character id
    private Dictionary<int, int> _pieceCharacterDic = new Dictionary<int, int>();
    /// <summary>
    /// Replaced with a new list instead of edited when its contents change, so earlier holders keep
    /// the old contents.
    /// </summary>
    private List<int> _canUnlockCharacterList = new List<int>();
    private List<int> _canStageUpCharacterList = new List<int>();
    private List<int> _newFriendShipList = new List<int>();

    public PlayerBaseInfo PlayerInfo
    {
        get { return _playerInfo; }
    }

    public List<Character> CharacterList
    {
        get { return _characterList; }
    }

    /// <summary>
    /// 当前角色id
    /// </summary>
    public int CurCharacter
    {
        // Read through _playerInfo, so the value changes as soon as a new base info arrives.
        get { return _playerInfo.CurCharacterId; }
    }

    /// <summary>
    /// The locked characters whose pieces are all collected.
    /// </summary>
    public List<int> CanUnlockCharacterList
    {
        get { return _canUnlockCharacterList; }
    }

    public List<int> CanStageUpCharacterList
    {
        get { return _canStageUpCharacterList; }
    }

    public List<int> NewFriendShipList
    {
        get { return _newFriendShipList; }
    }

    /// <summary>
    /// 总战斗力: the sum over unlocked characters.
    /// </summary>
    public float FightAbility
    {
        get
        {
            // Locked characters add nothing, so an empty or all-locked roster gives 0.
            float fightAbility = 0;
            for (int i = 0; i < _characterList.Count; i++)
            {
                if (_characterList[i].IsUnlocked)
                {
                    fightAbility += _characterList[i].FightAbility;
                }
            }
            return fightAbility;
        }
    }

    /// <summary>
    /// The handlers added here are removed in Destroy; the two sets must stay in step, or a handler
    /// stays attached.
    /// </summary>
    public override void Init()
    {
        Protocol protocol = Singleton<UnityNetWork>.Instance.Protocol;
        protocol.OnResPlayerBaseInfoMessage += ResPlayerBaseInfo;
        protocol.OnResPlayerAttributeChangeMessage += ResPlayerAttributeChange;
        protocol.OnResCharacterListMessage += ResCharacterList;
        protocol.OnResCharacterInfoMessage += ResCharacterInfo;
        GameManager.Instance.ItemMgr.OnItemInfoChangedEvent += OnItemInfoChanged;
    }

    public override void Destroy()
    {
        UnityNetWork net = Singleton<UnityNetWork>.Instance;
        // The network singleton can be null at shutdown, so it is checked before unsubscribing.
        if (net != null)
        {
            Protocol protocol = net.Protocol;
            protocol.OnResPlayerBaseInfoMessage -= ResPlayerBaseInfo;
            protocol.OnResPlayerAttributeChangeMessage -= ResPlayerAttributeChange;
            protocol.OnResCharacterListMessage -= ResCharacterList;
            protocol.OnResCharacterInfoMessage -= ResCharacterInfo;
        }
        // Characters detach from the managers through GameManager, so with it gone there is
        // nothing left to detach from.
        GameManager gameMgr = GameManager.Instance;
        if (gameMgr == null)
        {
            return;
        }
        gameMgr.ItemMgr.OnItemInfoChangedEvent -= OnItemInfoChanged;
        // Unhooks and destroys every character, then empties both collections.
        ClearCharacters();
    }

    /// <summary>
    /// The game start ends the first batch of attribute changes: what the other systems sent
    /// before it (such as the owned titles) is not counted in the next change. The characters
    /// have no level gate: they are open once the game starts.
    /// </summary>
    public override void OnStart(bool isInit)
    {
        GameManager.Instance.SystemUnLockMgr.UpdateSystemUnlockState(SystemType.Character, true);
        UpdateCharactersAttributesDelta();
    }

    public override void OnLogout()
    {
        ClearCharacters();
        _playerInfo = new PlayerBaseInfo();
    }

    public bool IsCharacterUnlocked(int charId)
    {
        Character character = GetCharacterById(charId);
        // An id missing from the roster counts as locked.
        return character != null && character.IsUnlocked;
    }

    public Character GetCharacterById(int charId)
    {
        Character character = null;
        _characterDic.TryGetValue(charId, out character);
        return character;
    }

    /// <summary>
    /// 总星数: the growth levels of the unlocked characters added up.
    /// </summary>
    public int GetTotalStar()
    {
        int totalStar = 0;
        for (int i = 0; i < _characterList.Count; i++)
        {
            Character character = _characterList[i];
            if (character.IsUnlocked)
            {
                // Example: unlocked characters at growth 3 and 5, plus a locked one at 4, give 8.
                totalStar += character.GrowthLevel;
            }
        }
        return totalStar;
    }

    /// <summary>
    /// The required character must be unlocked and at least at the required stage.
    /// </summary>
    public bool IsMeetFriendshipRequirement(FriendshipRankNeed need)
    {
        Character character = GetCharacterById(need.characterId);
        // Example: with need.rank 3, an unlocked character at stage 3 or higher passes; a locked
        // one fails whatever its stage.
        if (character == null || !character.IsUnlocked)
        {
            return false;
        }
        return character.Stage >= need.rank;
    }

    public void SetCharacterBengYu(int charId, int hogyokuPowerId)
    {
        Character character = GetCharacterById(charId);
        // Unknown ids are ignored.
        if (character == null)
        {
            return;
        }
        // Only the local copy changes; no event is raised.
        character.BengYuId = hogyokuPowerId;
    }

    public bool IsCharacterCanUnlock(int charId)
    {
        return _canUnlockCharacterList.Contains(charId);
    }

    public bool IsCharacterCanStageUp(int charId)
    {
        return _canStageUpCharacterList.Contains(charId);
    }

    public bool IsCharacterHasNewFriendShip(int charId)
    {
        return _newFriendShipList.Contains(charId);
    }

    public bool IsOtherCharacterCanUnlock(int curCharId)
    {
        return IsOtherInList(_canUnlockCharacterList, curCharId);
    }

    public bool IsOtherCharacterCanStageUp(int curCharId)
    {
        return IsOtherInList(_canStageUpCharacterList, curCharId);
    }

    public bool IsOtherCharHasNewFriendShip(int curCharId)
    {
        return IsOtherInList(_newFriendShipList, curCharId);
    }

    private static bool IsOtherInList(List<int> list, int curCharId)
    {
        // True when the list holds an id other than curCharId. Example: [5] with current 5 gives
        // false, and [5] with current 7 gives true. Any list with two or more entries gives true
        // without its entries being checked.
        return list.Count > 1 || list.Count == 1 && list[0] != curCharId;
    }

    /// <summary>
    /// 碎片收集进度: pieces owned over pieces needed, so 1 or more means enough to unlock.
    /// </summary>
    public static float GetCollectedPiecesPercent(int charId)
    {
        CharacterConfig config = ConfigManager.Instance.Character.GetConfigById(charId);
        // A missing config or a non-positive piece count returns 0 instead of dividing by it.
        if (config == null || config.PiecesCount <= 0)
        {
            return 0;
        }
        // The float cast makes the division fractional. Example: 30 owned of 50 needed gives 0.6;
        // 50 or more gives at least 1.
        return ItemUtil.GetItemCount(config.PiecesId) / (float)config.PiecesCount;
    }

    private void ResPlayerBaseInfo(Message msg)
    {
        ResPlayerBaseInfoMessage res = msg as ResPlayerBaseInfoMessage;
        // The old id is saved before the info is replaced, so a change of current character can be
        // reported after OnPlayerInfoReceivedEvent.
        int oldCharacterId = _playerInfo.CurCharacterId;
        _playerInfo = res.PlayerInfo;
        if (OnPlayerInfoReceivedEvent != null)
        {
            OnPlayerInfoReceivedEvent();
        }
        if (oldCharacterId != _playerInfo.CurCharacterId && OnCurCharacterChangedEvent != null)
        {
            OnCurCharacterChangedEvent(_playerInfo.CurCharacterId);
        }
    }

    private void ResPlayerAttributeChange(Message msg)
    {
        ResPlayerAttributeChangeMessage res = msg as ResPlayerAttributeChangeMessage;
        PlayerAttributeType type = (PlayerAttributeType)res.AttributeType;
        // The delta is taken against the stored value before it is overwritten. Example: stored
        // Gold 100 and message 130 give 30; a message equal to the stored value returns with no
        // event. A type that GetAttribute does not list reads as 0 here.
        int changeValue = res.Value - GetAttribute(type);
        if (changeValue == 0)
        {
            return;
        }
        SetAttribute(type, res.Value);
        if (type == PlayerAttributeType.Level)
        {
            // Character growth scales with the player level.
            for (int i = 0; i < _characterList.Count; i++)
            {
                // LevelUp runs on every character, locked ones included.
                _characterList[i].LevelUp();
            }
        }
        if (OnPlayerAttributeChangedEvent != null)
        {
            OnPlayerAttributeChangedEvent(type, changeValue);
        }
        // Ends the batch, so each character reports any attribute gain since the last call.
        UpdateCharactersAttributesDelta();
    }

    /// <summary>
    /// Rebuilds the roster: the server's characters plus a locked one for every other configured
    /// character.
    /// </summary>
    private void ResCharacterList(Message msg)
    {
        ResCharacterListMessage res = msg as ResCharacterListMessage;
        // Clearing first unhooks and destroys the old characters, so a repeated list reply leaves
        // no duplicates or stale handlers.
        ClearCharacters();

        Dictionary<int, CharacterInfos> infoDic = new Dictionary<int, CharacterInfos>();
        List<CharacterInfos> infoList = res.GetCharacterList();
        if (infoList != null)
        {
            for (int i = 0; i < infoList.Count; i++)
            {
                // Indexer assignment means a repeated CharId keeps its last entry.
                infoDic[infoList[i].CharId] = infoList[i];
            }
        }

        List<CharacterConfig> configList = ConfigManager.Instance.Character.CharacterList;
        for (int i = 0; i < configList.Count; i++)
        {
            CharacterConfig config = configList[i];
            CharacterInfos info = null;
            if (infoDic.TryGetValue(config.Id, out info))
            {
                // Matched entries are removed, so afterwards infoDic holds only the server
                // characters that the config lacks.
                infoDic.Remove(config.Id);
            }
            else
            {
                // A configured character the server did not send gets info built from the config's
                // start rank and growth level; IsUnlock is not set here.
                info = new CharacterInfos();
                info.CharId = config.Id;
                info.StageLevel = config.StartRank;
                info.GrowthLevel = config.GrowthLevel;
            }
            // Maps each configured piece item to its character, so OnItemInfoChanged can react to
            // piece counts.
            _pieceCharacterDic[config.PiecesId] = config.Id;
            AddCharacter(info);
        }
        // Characters the server sent that the config does not know are kept too.
        if (infoList != null)
        {
            // Walking infoList instead of infoDic keeps the server's order for the extra
            // characters.
            for (int i = 0; i < infoList.Count; i++)
            {
                if (infoDic.ContainsKey(infoList[i].CharId))
                {
                    AddCharacter(infoList[i]);
                }
            }
        }

        if (OnCharacterListReceivedEvent != null)
        {
            OnCharacterListReceivedEvent();
        }
        // The unlock list and attribute gains are refreshed after listeners have seen the new
        // roster.
        UpdateCanUnlockCharacterList();
        UpdateCharactersAttributesDelta();
    }

    private void ResCharacterInfo(Message msg)
    {
        ResCharacterInfoMessage res = msg as ResCharacterInfoMessage;
        CharacterInfos info = res.Info;
        CharacterChangedType type = (CharacterChangedType)res.ChangeType;
        Character character = GetCharacterById(info.CharId);
        if (character == null)
        {
            // A character missing from the roster is added from the info as sent.
            character = AddCharacter(info);
        }
        else
        {
            character.Stage = info.StageLevel;
            character.GrowthLevel = info.GrowthLevel;
            character.StaticBloodId = info.StaticBloodId;
            character.BengYuId = info.HogyoKuPowerId;
            // An update can set IsUnlocked but never clears it.
            if (info.IsUnlock)
            {
                character.IsUnlocked = true;
            }
        }

        if (OnCharacterInfoChangedEvent != null)
        {
            OnCharacterInfoChangedEvent(character, type);
        }
        UpdateCanUnlockCharacterList();
        UpdateCharactersAttributesDelta();
    }

    private void OnItemInfoChanged(ItemInfo info, int oldCount)
    {
        int charId = 0;
        // Items that are not a character's pieces are ignored; the map is filled only by
        // ResCharacterList, so nothing passes before the first list reply.
        if (!_pieceCharacterDic.TryGetValue(info.ItemId, out charId))
        {
            return;
        }
        if (OnCharacterPieceCountChangedEvent != null)
        {
            OnCharacterPieceCountChangedEvent(charId);
        }
        // Only the unlock list depends on piece counts, so attribute deltas are not refreshed
        // here.
        UpdateCanUnlockCharacterList();
    }

    private void UpdateCanUnlockCharacterList()
    {
        List<int> list = new List<int>();
        for (int i = 0; i < _characterList.Count; i++)
        {
            int charId = _characterList[i].CharId;
            // Only locked characters qualify, once owned pieces reach the needed count, e.g. 50 of
            // 50.
            if (!_characterList[i].IsUnlocked && GetCollectedPiecesPercent(charId) >= 1)
            {
                list.Add(charId);
            }
        }
        // Same length, with every new id found in the old list, counts as unchanged, so order
        // alone never raises the event.
        if (list.Count == _canUnlockCharacterList.Count && list.TrueForAll(_canUnlockCharacterList.Contains))
        {
            return;
        }
        // A new instance replaces the field, so earlier references keep the old contents.
        _canUnlockCharacterList = list;
        if (OnCanUnlockCharactersChangedEvent != null)
        {
            OnCanUnlockCharactersChangedEvent(_canUnlockCharacterList);
        }
    }

    private Character AddCharacter(CharacterInfos info)
    {
        // The unlock flag comes from the info, and the character's attribute event is hooked so
        // its gains reach OnCharacterAttributeChanged.
        Character character = new Character(info, info.IsUnlock);
        character.OnAttributeChangedEvent += OnCharacterAttributeChanged;
        _characterList.Add(character);
        _characterDic[info.CharId] = character;
        return character;
    }

    private void ClearCharacters()
    {
        for (int i = 0; i < _characterList.Count; i++)
        {
            Character character = _characterList[i];
            // Unhooking before Destroy stops a discarded character from calling back into this
            // manager.
            character.OnAttributeChangedEvent -= OnCharacterAttributeChanged;
            character.Destroy();
        }
        _characterList.Clear();
        // _pieceCharacterDic is kept; ResCharacterList rewrites its entries from the config.
        _characterDic.Clear();
    }

    /// <summary>
    /// Ends the current batch of attribute changes: each character works out its gain and reports
    /// it through OnAttributeChangedEvent.
    /// </summary>
    private void UpdateCharactersAttributesDelta()
    {
        for (int i = 0; i < _characterList.Count; i++)
        {
            // Each character works out and reports its own gain, which arrives back through
            // OnCharacterAttributeChanged.
            _characterList[i].UpdateFinalAttributesDelta();
        }
    }

    private void OnCharacterAttributeChanged(Character character, int changeType)
    {
        if (OnCharacterAttributeChangedEvent != null)
        {
            // Both events fire for every character change, in this order.
            OnCharacterAttributeChangedEvent(character, changeType);
        }
        if (OnFightAbilityChangedEvent != null)
        {
            OnFightAbilityChangedEvent(changeType);
        }
    }

    /// <summary>
    /// Maps each attribute type to its PlayerBaseInfo field; unlisted types read as 0.
    /// </summary>
    private int GetAttribute(PlayerAttributeType type)
    {
        switch (type)
        {
            case PlayerAttributeType.Level:
                return _playerInfo.PlayerLevel;
            case PlayerAttributeType.Gold:
                return _playerInfo.Gold;
            case PlayerAttributeType.Soul:
                return _playerInfo.Soul;
            case PlayerAttributeType.VipLevel:
                return _playerInfo.VipLevel;
            case PlayerAttributeType.ArenaPoint:
                return _playerInfo.ArenaPoint;
            case PlayerAttributeType.Contribution:
                return _playerInfo.Contribution;
            case PlayerAttributeType.TrialPoint:
                return _playerInfo.TrialPoint;
            case PlayerAttributeType.RankPoint:
                return _playerInfo.RankPoint;
            case PlayerAttributeType.WorldBossPoint:
                return _playerInfo.WorldBossPoint;
        }
        return 0;
    }

    private void SetAttribute(PlayerAttributeType type, int value)
    {
        // Mirrors GetAttribute; both switches must list the same types, or a delta is measured
        // against a value that is never stored.
        switch (type)
        {
            case PlayerAttributeType.Level:
                _playerInfo.PlayerLevel = value;
                break;
            case PlayerAttributeType.Gold:
                _playerInfo.Gold = value;
                break;
            case PlayerAttributeType.Soul:
                _playerInfo.Soul = value;
                break;
            case PlayerAttributeType.VipLevel:
                _playerInfo.VipLevel = value;
                break;
            case PlayerAttributeType.ArenaPoint:
                _playerInfo.ArenaPoint = value;
                break;
            case PlayerAttributeType.Contribution:
                _playerInfo.Contribution = value;
                break;
            case PlayerAttributeType.TrialPoint:
                _playerInfo.TrialPoint = value;
                break;
            case PlayerAttributeType.RankPoint:
                _playerInfo.RankPoint = value;
                break;
            case PlayerAttributeType.WorldBossPoint:
                _playerInfo.WorldBossPoint = value;
                break;
        }
    }
}
