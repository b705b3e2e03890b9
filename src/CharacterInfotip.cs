/*
 * Drives a notification marker on character-related buttons. The characterType bit flags choose
 * which progress checks count, and characterExtraType chooses whose characters are checked: the
 * current one, every other one, one id set through CharacterId, or any at all. Init subscribes to
 * change events from the game managers and Unit removes the same handlers. Every handler calls
 * UpdateState, which runs one check routine and assigns the result to the base IsEnabled. The
 * current-character and set-id routines record the winning kind of progress in _curEnabledType
 * first, so GetIconId, called from the IsEnabled setter, already sees it.
 */
using UnityEngine;
using System.Collections.Generic;

//这个主要用于各类界面中的角色展示按钮信息
public class CharacterInfotip : Infotip
{
    /// <summary>
    /// Bit flags meant to be combined in characterType; each Mask property below tests one bit, and
    /// several also require the related system to be open. A value of 3, for example, enables only
    /// the global soul ability and equipment upgrade checks.
    /// </summary>
    public enum CharacterInfoType
    {
        CanUpgradeGlobalSoulAbility = (1 << 0),//有能力强化
        CanEquipUpgrade = (1 << 1),//能力是否可以强化
        CanEquipBreach = (1 << 2),//能力是否可以突破
        CanStageUp = (1 << 3),//是否可以升品
        CanUnLock = (1 << 4),//是否可以解锁
        NewFriendShip = (1 << 5),//是否有新的羁绊等级开放
        CanExceedGrowth = (1 << 6),//能否超越成长
        CanUpgradeSoulAbility = (1 << 7),//是否可以强化辅助能力
        CanTraining = (1 << 8),//特训
        CanStaticBlood = (1 << 9),//静态血
        CanBengYu = (1 << 10),//崩腺
    }

    /// <summary>
    /// Any has the value 0, so it is the scope a fresh component gets.
    /// </summary>
    public enum CharacterCombinationType
    {
        Any,
        CurCharacter = 1,
        AnyCharacterExceptCurCharacter = 2,
        SelfCharacter = 3,
    }

    public CharacterCombinationType characterExtraType;
    public CharacterInfoType characterType;

    private int _characterId = 0;
    


    /// <summary>
    /// Write-only. Assigning the same id is ignored, and a new id re-evaluates at once. Only the
    /// SelfCharacter scope reads this id, and since the field starts at 0, assigning 0 first
    /// triggers nothing.
    /// </summary>
    public int CharacterId
    {
        set
        {
            if (_characterId == value)
            {
                return;
            }
            _characterId  = value;
            UpdateState();
        }
    }

    /// <summary>
    /// Which check won the last current-character or set-id evaluation; only those two routines
    /// write it, and GetIconId maps it to an icon.
    /// </summary>
    private CharacterInfoType _curEnabledType = 0;

#region Init

    /// <summary>
    /// Called from the base Awake; each handler added here must be removed one for one in Unit, or
    /// the managers' events keep referencing this component.
    /// </summary>
    protected override void Init()
    {
        GameManager gameMgr = Singleton<GameManager>.Instance;

        gameMgr.SoulAbilityMgr.OnCanUpgradeStateChangedEvent += OnCanUpgradeSoulAbilityChanged;
        gameMgr.Equipment.OnCanUpgradeEquipChangedEvent += OnCanUpgradeEquipChanged;
	    gameMgr.Equipment.OnCanBreachEquipChangedEvent += OnCanBreachEquipChanged;
        gameMgr.MainPlayer.OnCanStageUpCharacterChangedEvent += OnCanStageUpCharacterChanged;
        gameMgr.MainPlayer.OnCanUnlockCharactersChangedEvent += OnCanUnlockCharactersChanged;
        gameMgr.MainPlayer.OnNewFriendShipChangeEvent += OnNewFriendShipChange;
        gameMgr.ExceedGrowthMgr.OnCanExceedGrowthCharacterListChangedEvent += OnCanExceedGrowthCharacterListChanged;
        gameMgr.SpecialTrainingMgr.OnCanTrainingChangeEvent += OnCanTrainingChanged;
        gameMgr.StaticBloodMgr.OnCanStaticBloodCharacterListChangedEvent += OnOnCanStaticBloodChanged;
        gameMgr.BengYuZhiLiMgr.OnCanBengYuZhiLiChangedEvent += OnCanBengYuZhiLiChanged;
        // Only the scopes defined relative to the current character need to react when it changes.
        if (characterExtraType == CharacterCombinationType.CurCharacter || characterExtraType == CharacterCombinationType.AnyCharacterExceptCurCharacter)
        {
            gameMgr.MainPlayer.OnCurCharacterChangedEvent += OnCurCharacterChanged;
        }
    }

    protected override void Unit()
    {
        GameManager gameMgr = Singleton<GameManager>.Instance;
        // Without a GameManager instance there is nothing left to unsubscribe from.
        if (gameMgr == null)
        {
            return;
        }

        gameMgr.SoulAbilityMgr.OnCanUpgradeStateChangedEvent -= OnCanUpgradeSoulAbilityChanged;
        gameMgr.Equipment.OnCanUpgradeEquipChangedEvent -= OnCanUpgradeEquipChanged;
        gameMgr.Equipment.OnCanBreachEquipChangedEvent -= OnCanBreachEquipChanged;
        gameMgr.MainPlayer.OnCanStageUpCharacterChangedEvent -= OnCanStageUpCharacterChanged;
        gameMgr.MainPlayer.OnCanUnlockCharactersChangedEvent -= OnCanUnlockCharactersChanged;
        gameMgr.MainPlayer.OnNewFriendShipChangeEvent -= OnNewFriendShipChange;
        gameMgr.ExceedGrowthMgr.OnCanExceedGrowthCharacterListChangedEvent -= OnCanExceedGrowthCharacterListChanged;
        gameMgr.SpecialTrainingMgr.OnCanTrainingChangeEvent -= OnCanTrainingChanged;
        gameMgr.StaticBloodMgr.OnCanStaticBloodCharacterListChangedEvent -= OnOnCanStaticBloodChanged;
        gameMgr.BengYuZhiLiMgr.OnCanBengYuZhiLiChangedEvent -= OnCanBengYuZhiLiChanged;
        if (characterExtraType == CharacterCombinationType.CurCharacter || characterExtraType == CharacterCombinationType.AnyCharacterExceptCurCharacter)
        {
            gameMgr.MainPlayer.OnCurCharacterChangedEvent -= OnCurCharacterChanged;
        }
    }

    protected override void UpdateState()
    {
        // Inactive markers skip the work; the base OnEnable calls UpdateState again, so changes
        // missed while hidden are picked up on reactivation.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        switch (characterExtraType)
        {
            case CharacterCombinationType.CurCharacter:
                // The right side runs before the setter, so _curEnabledType is already updated
                // when IsEnabled asks GetIconId for the sprite.
                IsEnabled = CurCharacterHasNewInfo();
                break;
            case CharacterCombinationType.AnyCharacterExceptCurCharacter:
                IsEnabled = AnyCharacterExceptCurCharacterHasNewInfo();
                break;
            // This scope reads _characterId, so CharacterId has to be set before it can match
            // anything.
            case CharacterCombinationType.SelfCharacter:
                IsEnabled = SelfCharacterHasNewInfo();
                break;
            case CharacterCombinationType.Any:
                IsEnabled = AnyCharacterHasNewInfo();
                break;
        }
    }

    protected override int GetIconId()
    {
        // Breach and upgrade share icon 2; static blood, the unset value 0 and hits that set no
        // type all fall through to 0.
        switch (_curEnabledType)
        {
            case CharacterInfoType.CanUpgradeGlobalSoulAbility:
                return 1;
            case CharacterInfoType.CanEquipUpgrade:
            case CharacterInfoType.CanEquipBreach:
                return 2;
            case CharacterInfoType.CanStageUp:
                return 3;
        }
        return 0;
    }

    #endregion
    #region listener

    /// <summary>
    /// Event arguments are ignored; every handler recomputes the whole state from the managers.
    /// </summary>
    private void OnCanUpgradeSoulAbilityChanged()
    {
        UpdateState();
    }

    private void OnCanUpgradeEquipChanged(List<int> list)
    {
        UpdateState();
    }

    private void OnCanBreachEquipChanged(List<int> list)
    {
        UpdateState();
    }

    private void OnCanStageUpCharacterChanged(List<int> list)
    {
        UpdateState();
    }

    private void OnCanUnlockCharactersChanged(List<int> list)
    {
        UpdateState();
    }

    private void OnNewFriendShipChange()
    {
        UpdateState();
    }

    private void OnCanExceedGrowthCharacterListChanged()
    {
        UpdateState();
    }

    private void OnCanTrainingChanged()
    {
        UpdateState();
    }

    private void OnCurCharacterChanged(int characterId)
    {
        UpdateState();
    }

    private void OnOnCanStaticBloodChanged()
    {
        UpdateState();
    }

    private void OnCanBengYuZhiLiChanged()
    {
        UpdateState();
    }
    #endregion

    /// <summary>
    /// Checks run in priority order and the first hit fixes the icon type: global soul ability,
    /// then equipment breach or upgrade, then stage up, then static blood. A character that can
    /// both stage up and upgrade static blood shows the stage-up icon 3.
    /// </summary>
    private bool CurCharacterHasNewInfo()
    {
        GameManager gameMgr = Singleton<GameManager>.Instance;
        int curCharacterId = gameMgr.MainPlayer.CurCharacter;

        // Cleared first, so a false result or a hit in the last group leaves icon type 0 rather
        // than a previous value.
        _curEnabledType = 0;
        bool isEnabled = false;
        if (CanUpgradeGlobalSoulAbilityMask && gameMgr.SoulAbilityMgr.IsCharacterHasCanUpgradeGlobalSoulAbility(curCharacterId))
        {
            isEnabled = true;
            _curEnabledType = CharacterInfoType.CanUpgradeGlobalSoulAbility;
        }
        else if (!isEnabled && (CanEquipBreachMask && gameMgr.Equipment.IsCharacterCanBreachEquip(curCharacterId) || CanEquipUpgradeMask && gameMgr.Equipment.IsCharacterCanUpgradeEquip(curCharacterId)))
        {
            isEnabled = true;
            _curEnabledType = CharacterInfoType.CanEquipUpgrade;
        }
        else if (!isEnabled && CanStageUpMask && gameMgr.MainPlayer.IsCharacterCanStageUp(curCharacterId))
        {
            isEnabled = true;
            _curEnabledType = CharacterInfoType.CanStageUp;
        }
        else if (!isEnabled && CanStaticBloodMask && gameMgr.StaticBloodMgr.IsCanUpgradeStaticBlood(curCharacterId))
        {
            isEnabled = true;
            _curEnabledType = CharacterInfoType.CanStaticBlood;
        }
        else if (!isEnabled && (
            CanUnLockMask && gameMgr.MainPlayer.IsCharacterCanUnlock(curCharacterId) ||
            HasNewFriendShipMask && gameMgr.MainPlayer.IsCharacterHasNewFriendShip(curCharacterId) ||
            CanExceedGrowthMask && gameMgr.ExceedGrowthMgr.IsInCanExccedGrowthList(curCharacterId) ||
            CanUpgradeSoulAbilityMask && gameMgr.SoulAbilityMgr.IsCharacterHasCanUpgradeSoulAbility(curCharacterId) ||
            CanSpecialTrainingMask && gameMgr.SpecialTrainingMgr.IsCharcterCanTraining(curCharacterId) ||
            CanBengYuMask && gameMgr.BengYuZhiLiMgr.IsCanUpgradeBengYu(curCharacterId)))
        {
            // The remaining checks only light the marker, so the icon lookup uses id 0.
            isEnabled = true;
        }

        return isEnabled;
    }

    private bool AnyCharacterExceptCurCharacterHasNewInfo()
    {
        GameManager gameMgr = Singleton<GameManager>.Instance;
        int curCharacterId = gameMgr.MainPlayer.CurCharacter;
        // Each term pairs a mask with a manager query that receives the current id to exclude.
        // Because && binds tighter than ||, a cleared mask skips its query and the first true term
        // stops the rest. This routine leaves _curEnabledType untouched.
        bool isEnabled =  CanUnLockMask && gameMgr.MainPlayer.IsOtherCharacterCanUnlock(curCharacterId) ||
                          CanStageUpMask && gameMgr.MainPlayer.IsOtherCharacterCanStageUp(curCharacterId) ||
                          CanEquipBreachMask && gameMgr.Equipment.IsOtherCharacterCanBreachEquip(curCharacterId) ||
                          CanEquipUpgradeMask && gameMgr.Equipment.IsOtherCharacterCanUpgradeEquip(curCharacterId) ||
                          CanUpgradeSoulAbilityMask && gameMgr.SoulAbilityMgr.IsOtherCharacterCanUpgradeSoulAbility(curCharacterId) ||
                          HasNewFriendShipMask && gameMgr.MainPlayer.IsOtherCharHasNewFriendShip(curCharacterId) ||
                          CanExceedGrowthMask && gameMgr.ExceedGrowthMgr.IsOtherCharacterCanExccedGrowth(curCharacterId) ||
                          CanSpecialTrainingMask && gameMgr.SpecialTrainingMgr.IsOtherCharacterCanTraining(curCharacterId) ||
                          CanStaticBloodMask && gameMgr.StaticBloodMgr.IsOtherCharacterCanStaticBlood(curCharacterId) ||
                          CanBengYuMask && gameMgr.BengYuZhiLiMgr.IsOtherCharacterCanBengYu(curCharacterId);
        return isEnabled;
    }

    private bool SelfCharacterHasNewInfo()
    {
        GameManager gameMgr = Singleton<GameManager>.Instance;
        UIManager uiMgr = Singleton<UIManager>.Instance;
        _curEnabledType = 0;
        bool isEnabled = false;
        // The open panel decides which checks apply, tested in this order. The character panel
        // uses the prioritized checks against _characterId, the special training panel only the
        // training check, and the BengYu panel only the BengYu check. With none of them open the
        // marker is off.
        if (uiMgr.IsPanelOpend(PanelType.CharacterPanel))
        {
            if (CanUpgradeGlobalSoulAbilityMask && gameMgr.SoulAbilityMgr.IsCharacterHasCanUpgradeGlobalSoulAbility(_characterId))
            {
                isEnabled = true;
                _curEnabledType = CharacterInfoType.CanUpgradeGlobalSoulAbility;
            }
            else if (!isEnabled && (CanEquipBreachMask && gameMgr.Equipment.IsCharacterCanBreachEquip(_characterId) || CanEquipUpgradeMask && gameMgr.Equipment.IsCharacterCanUpgradeEquip(_characterId)))
            {
                isEnabled = true;
                _curEnabledType = CharacterInfoType.CanEquipUpgrade;
            }
            else if (!isEnabled && CanStageUpMask && gameMgr.MainPlayer.IsCharacterCanStageUp(_characterId))
            {
                isEnabled = true;
                _curEnabledType = CharacterInfoType.CanStageUp;
            }
            else if (!isEnabled && (
                CanUnLockMask && gameMgr.MainPlayer.IsCharacterCanUnlock(_characterId) ||
                HasNewFriendShipMask && gameMgr.MainPlayer.IsCharacterHasNewFriendShip(_characterId) ||
                CanExceedGrowthMask && gameMgr.ExceedGrowthMgr.IsInCanExccedGrowthList(_characterId) ||
                CanUpgradeSoulAbilityMask && gameMgr.SoulAbilityMgr.IsCharacterHasCanUpgradeSoulAbility(_characterId) ||
                CanStaticBloodMask && gameMgr.StaticBloodMgr.IsCanUpgradeStaticBlood(_characterId)))
            {
                // Unlike the current-character routine, static blood here only lights the marker
                // and sets no icon type, and training and BengYu are not checked under this panel.
                isEnabled = true;
            }
        }
        else if (uiMgr.IsPanelOpend(PanelType.SpecialTrainingPanel))
        {
            // Training and BengYu results set no icon type, so GetIconId returns 0 for them.
            isEnabled = CanSpecialTrainingMask && gameMgr.SpecialTrainingMgr.IsCharcterCanTraining(_characterId);
        }
        else if (uiMgr.IsPanelOpend(PanelType.BengYuZhiLiPanel))
        {
            isEnabled = CanBengYuMask && gameMgr.BengYuZhiLiMgr.IsCanUpgradeBengYu(_characterId);
        }
        else
        {
            isEnabled = false;
        }
        return isEnabled;
    }

    private bool AnyCharacterHasNewInfo()
    {
        GameManager gameMgr = Singleton<GameManager>.Instance;
        // Checks the managers' lists across all characters instead of querying ids; any non-empty
        // list allowed by its mask is enough, and _curEnabledType is not written.
        bool isEnabled =  CanUnLockMask && gameMgr.MainPlayer.CanUnlockCharacterList.Count > 0 ||
                          CanStageUpMask && gameMgr.MainPlayer.CanStageUpCharacterList.Count > 0 ||
                          CanEquipBreachMask && gameMgr.Equipment.CanBreachList.Count > 0 ||
                          CanEquipUpgradeMask && gameMgr.Equipment.CanUpgradeList.Count > 0 ||
                          CanUpgradeSoulAbilityMask && gameMgr.SoulAbilityMgr.CanUpgradeSoulAbilityList.Count > 0 ||
                          HasNewFriendShipMask && gameMgr.MainPlayer.NewFriendShipList.Count > 0 ||
                          CanExceedGrowthMask && gameMgr.ExceedGrowthMgr.CanExceedGrowthCharacters.Count > 0 ||
                          CanSpecialTrainingMask && gameMgr.SpecialTrainingMgr.CurCanTrainingList.Count > 0 ||
                          CanStaticBloodMask && gameMgr.StaticBloodMgr.CanStaticBloodCharacters.Count > 0 ||
                          CanBengYuMask && gameMgr.BengYuZhiLiMgr.CanBengYuZhiLiCharacters.Count > 0;
        return isEnabled;
    }

    #region Mask props
    /// <summary>
    /// Masks that also read a system flag return false while that system is closed, whatever
    /// characterType holds.
    /// </summary>
    private bool CanUpgradeSoulAbilityMask
    {
        get
        {
            bool open = Singleton<GameManager>.Instance.SoulAbilityMgr.IsSoulAbilityOpen;
            return open && (characterType & CharacterInfoType.CanUpgradeSoulAbility) != 0;
        }
    }

    private bool CanUpgradeGlobalSoulAbilityMask
    {
        get
        {
            bool open = Singleton<GameManager>.Instance.SoulAbilityMgr.IsSoulAbilityOpen;
            return open && (characterType & CharacterInfoType.CanUpgradeGlobalSoulAbility) != 0;
        }
    }

    private bool CanEquipUpgradeMask
    {
        get
        {
            bool open = Singleton<GameManager>.Instance.Equipment.IsStrengthenOpen;
            return open && (characterType & CharacterInfoType.CanEquipUpgrade) != 0;
        }
    }

    private bool CanEquipBreachMask
    {
        get
        {
            bool open = Singleton<GameManager>.Instance.Equipment.IsStrengthenOpen;
            return open && (characterType & CharacterInfoType.CanEquipBreach) != 0;
        }
    }

    /// <summary>
    /// Stage up, unlock and exceed growth depend only on their bit, with no system-open check.
    /// </summary>
    private bool CanStageUpMask
    {
        get { return (characterType & CharacterInfoType.CanStageUp) != 0; }
    }

    private bool CanUnLockMask
    {
        get { return (characterType & CharacterInfoType.CanUnLock) != 0; }
    }

    /// <summary>
    /// Returns false whatever characterType holds, so the friendship queries in the routines above
    /// are never reached.
    /// </summary>
    private bool HasNewFriendShipMask { get { return false; } }
    public bool CanExceedGrowthMask
    {
        get { return (characterType & CharacterInfoType.CanExceedGrowth) != 0; }
    }

    private bool CanStaticBloodMask
    {
        get
        {
            bool open = Singleton<GameManager>.Instance.StaticBloodMgr.IsSystemOpend;
            return open && (characterType & CharacterInfoType.CanStaticBlood) != 0;
        }
    }

    private bool CanSpecialTrainingMask
    {
        get
        {
            bool open = Singleton<GameManager>.Instance.SpecialTrainingMgr.IsSystemOpen;
            return open && (characterType & CharacterInfoType.CanTraining) != 0;
        }
    }

    private bool CanBengYuMask
    {
        get
        {
            bool isOpen = Singleton<GameManager>.Instance.BengYuZhiLiMgr.IsSystemUnlock;
            return isOpen && (characterType & CharacterInfoType.CanBengYu) != 0;
        }
    }
    #endregion
}
