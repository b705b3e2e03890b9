/*
 * Caches the ids of characters that pass CanExceedGrowth. The cache is recomputed from the whole
 * character list when the list arrives, when a character or an item changes, or when the player's
 * level changes. The change event fires only when the recomputed set differs from the cached one.
 * OnLogout empties the cache without raising the event.
 */
using System.Collections.Generic;

/// <summary>
/// 超越成长: which characters can grow past their growth level now. A character can when it is
/// unlocked, below the setting's top growth level, the player has the setting's level, and the
/// next growth level's cost is in the bag.
/// </summary>
public class ExceedGrowthMgr : GameSystem
{
    public event Callback OnCanExceedGrowthCharacterListChangedEvent;

    private List<int> _canExceedGrowthCharacters = new List<int>();

    public List<int> CanExceedGrowthCharacters
    {
        get { return _canExceedGrowthCharacters; }
    }

    public override void Init()
    {
        GameManager gameMgr = GameManager.Instance;
        gameMgr.MainPlayer.OnCharacterListReceivedEvent += UpdateCanExceedGrowthCharacters;
        gameMgr.MainPlayer.OnCharacterInfoChangedEvent += OnCharacterInfoChanged;
        gameMgr.MainPlayer.OnPlayerAttributeChangedEvent += OnPlayerAttributeChanged;
        gameMgr.ItemMgr.OnItemInfoChangedEvent += OnItemInfoChanged;
    }

    public override void Destroy()
    {
        GameManager gameMgr = GameManager.Instance;
        if (gameMgr == null)
        {
            return;
        }
        gameMgr.MainPlayer.OnCharacterListReceivedEvent -= UpdateCanExceedGrowthCharacters;
        gameMgr.MainPlayer.OnCharacterInfoChangedEvent -= OnCharacterInfoChanged;
        gameMgr.MainPlayer.OnPlayerAttributeChangedEvent -= OnPlayerAttributeChanged;
        gameMgr.ItemMgr.OnItemInfoChangedEvent -= OnItemInfoChanged;
    }

    public override void OnLogout()
    {
        _canExceedGrowthCharacters.Clear();
    }

    public bool IsInCanExccedGrowthList(int characterId)
    {
        return _canExceedGrowthCharacters.Contains(characterId);
    }

    public bool IsOtherCharacterCanExccedGrowth(int curCharacterId)
    {
        // True when a character other than curCharacterId can grow. For example, [5] with current
        // id 5 gives false, while [5, 7] gives true.
        return _canExceedGrowthCharacters.Count > 1 || _canExceedGrowthCharacters.Count == 1 && _canExceedGrowthCharacters[0] != curCharacterId;
    }

    public static bool CanExceedGrowth(Character character)
    {
        ConfigManager configMgr = ConfigManager.Instance;
        // All limits come from setting row 1.
        ExceedGrowthSetting setting = configMgr.ExceedGrowthSetting.GetConfigById(1);
        if (!character.IsUnlocked || character.GrowthLevel >= setting.MaxGrowthLevel
            || GameManager.Instance.MainPlayer.PlayerInfo.PlayerLevel < setting.NeedPlayerLevel)
        {
            return false;
        }
        // The cost checked is that of the next growth level. At growth level 3, row 4 is read, and
        // the bag must hold at least each listed item count.
        ExceedGrowthConfig next = configMgr.ExceedGrowthConfig.GetConfigById(character.GrowthLevel + 1);
        for (int i = 0; i < next.BaseExceedCost.Length; i++)
        {
            if (ItemUtil.GetItemCount(next.BaseExceedCost[i].itemId) < next.BaseExceedCost[i].itemCount)
            {
                return false;
            }
        }
        return true;
    }

    private void UpdateCanExceedGrowthCharacters()
    {
        List<int> list = new List<int>();
        List<Character> characters = GameManager.Instance.MainPlayer.CharacterList;
        for (int i = 0; i < characters.Count; i++)
        {
            if (CanExceedGrowth(characters[i]))
            {
                list.Add(characters[i].CharId);
            }
        }
        // The lists are compared as sets, so old [2, 5] and new [5, 2] keep the old list and raise
        // no event.
        if (list.Count == _canExceedGrowthCharacters.Count && list.TrueForAll(_canExceedGrowthCharacters.Contains))
        {
            return;
        }
        // The list is replaced rather than edited, so a reference taken earlier from
        // CanExceedGrowthCharacters keeps its old contents.
        _canExceedGrowthCharacters = list;
        if (OnCanExceedGrowthCharacterListChangedEvent != null)
        {
            OnCanExceedGrowthCharacterListChangedEvent();
        }
    }

    private void OnCharacterInfoChanged(Character character, CharacterChangedType type)
    {
        UpdateCanExceedGrowthCharacters();
    }

    private void OnPlayerAttributeChanged(PlayerAttributeType type, int change)
    {
        // Only level changes matter here, since NeedPlayerLevel is the only player check.
        if (type == PlayerAttributeType.Level)
        {
            UpdateCanExceedGrowthCharacters();
        }
    }

    private void OnItemInfoChanged(ItemInfo info, int oldCount)
    {
        UpdateCanExceedGrowthCharacters();
    }
}
