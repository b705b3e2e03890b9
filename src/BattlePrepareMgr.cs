/*
 * Holds the state for the screen shown before a battle: the own side and the enemy side as
 * FighterGroup objects, the current battle system type and an optional list of per-character extra
 * data. Each ResetPrepareBattle overload stores the system type first, because SetSelfFighter,
 * SetSelfFighters and SetSelfSoulResonanceList all read _systemType to choose power bonuses and
 * resonance support. It then fills the own side, from one character or a list of ids, followed by
 * the soul resonance list and the enemy side. After Init, attribute changes of the current single
 * own fighter rebuild the own side and raise OnSelfFightPowerChangeEvent, while changes to the
 * selected resonances raise OnSelfSoulResonanceChangeEvent, so the UI can refresh. The
 * tactic-system path keeps _selfFighterIds and rebuilds the whole own group on every add or
 * remove.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattlePrepareMgr : GameSystem
{

    /// <summary>
    /// Raised by UpdateSelfFighterPower after the single own fighter has been rebuilt with its new
    /// power.
    /// </summary>
    public event Callback OnSelfFightPowerChangeEvent = null;
    public event Callback OnSelfSoulResonanceChangeEvent = null;
    /// <summary>
    /// Raised with the isSpecial flag whenever either SetEnemyFighter overload writes the enemy
    /// side; the tactic overload of ResetPrepareBattle copies the enemy group without raising it.
    /// </summary>
    public event Callback<bool> OnEnemyInfoChangedEvent = null;



    private FighterGroup _selfGroup = null;
    /// <summary>
    /// Reusable scratch object for the single-fighter paths; its Id is also what
    /// OnCharacterAttributeChanged and UpdateSelfFighterPower use to identify the current own
    /// fighter.
    /// </summary>
    private FighterMin _selfFighterMin;

    // 储存目前已经添加的本方Id
    private List<int> _selfFighterIds;
    private FighterGroup _enemyGroup = null;
    private FighterMin _enemyFighterMin;
    //挑战精英用
    private List<CharacterExtra> _selectCharacterExtra = null;

    // 记录当前系统类型
    private BattleSystemType _systemType = BattleSystemType.Mission;

    /// <summary>
    /// All five members are created here so later calls can Clear, Set or append into them without
    /// null checks; _selectCharacterExtra stays null until a ResetPrepareBattle call sets it.
    /// </summary>
    public BattlePrepareMgr()
    {
        _selfFighterMin = new FighterMin();
        _selfGroup = new FighterGroup(FighterGroupType.Self);
        _selfFighterIds = new List<int>();

        _enemyFighterMin = new FighterMin();
        _enemyGroup = new FighterGroup(FighterGroupType.Enemy);
    }

    /// <summary>
    /// Subscribes to the main player's attribute changes and to changes of the selected resonances;
    /// Destroy removes the same two handlers.
    /// </summary>
    public override void Init()
    {
        GameManager gameMgr = GameManager.Instance;
        gameMgr.MainPlayer.OnCharacterAttributeChangedEvent += OnCharacterAttributeChanged;
        gameMgr.SoulResonanceMgr.OnSelectedSoulResonanceChangedEvent += OnSelectedSoulResonanceChanged;
    }

    public override void Destroy()
    {
        GameManager gameMgr = GameManager.Instance;
        // Unsubscribing is skipped when GameManager.Instance is null.
        if (gameMgr != null)
        {
            gameMgr.MainPlayer.OnCharacterAttributeChangedEvent -= OnCharacterAttributeChanged;
            gameMgr.SoulResonanceMgr.OnSelectedSoulResonanceChangedEvent -= OnSelectedSoulResonanceChanged;
        }
    }

    public override void OnLogin(bool isInit)
    {
        if (!isInit) return;
    }

    private void OnCharacterAttributeChanged(Character character, int changeType)
    {
        // Changes to any character other than the current single own fighter are ignored.
        if (_selfFighterMin.Id != character.Info.CharId) return;
        const int attributeFlag = 2;
        // Only changes carrying the flag value 2 go on; e.g. changeType 3 (binary 11) passes,
        // while changeType 1 returns early.
        if ((changeType & attributeFlag) == 0) return;
        UpdateSelfFighterPower();
    }

    private void OnSelectedSoulResonanceChanged()
    {
        // The resonance list is rebuilt into _selfGroup before listeners are told, so their
        // handlers read the new list.
        SetSelfSoulResonanceList();
        if (OnSelfSoulResonanceChangeEvent != null)
        {
            OnSelfSoulResonanceChangeEvent();
        }
    }

    #region 设置战斗单位

    //
    // 设置单个战斗单位（战斗系统）
    //   charId: 战斗单位id
    public void SetSelfFighter(int charId)
    {
        GameManager gameMgr = GameManager.Instance;
        Character character = gameMgr.MainPlayer.GetCharacterById(charId);
        // An id the player does not own clears both the scratch fighter and the own group, then
        // returns without setting anything.
        if (character == null)
        {
            _selfFighterMin.Clear();
            _selfGroup.Clear();
            return;
        }

        float fightPower = character.FightAbility;
        SystemGlobalConfig systemConfig = SystemGlobalConfigs.GetSystemGlobalConfig(_systemType);
        // When the current system's config has SupportCharacter equal to 1, the assist character's
        // power for this system is added; e.g. 5000 own power plus 1200 assist power stores 6200.
        if (systemConfig.SupportCharacter == 1)
        {
            fightPower += gameMgr.AssistCharacterMgr.GetAssistFightCharacterPower(_systemType);
        }
        _selfFighterMin.Set(charId, character.Stage, character.GrowthLevel, fightPower, 0, 0); // 修炼装备没找到，填0
        // The group gets the player's level, not the character's.
        _selfGroup.SetFigherInfo(_selfFighterMin, gameMgr.MainPlayer.PlayerInfo.PlayerLevel);
    }

    //
    // 设置敌方一个战斗单位（战斗系统）
    private void SetEnemyFighter(int charId, string name, int lv, int stage = 0, int growthLevel = 0, int power = 0, bool isSpecial = false)
    {
        // Name-and-level overload used by the battlefield and trial reset; both overloads write
        // into the same scratch object and enemy group.
        _enemyFighterMin.Set(charId, stage, growthLevel, power, 0, 0); // 修炼装备没找到，填0
        _enemyGroup.SetFigherInfo(_enemyFighterMin, name, lv);
        if (OnEnemyInfoChangedEvent != null)
        {
            OnEnemyInfoChangedEvent(isSpecial);
        }
    }

    /// <summary>
    /// Level-only overload used by the single-boss and popup resets; no name is passed to the
    /// group.
    /// </summary>
    private void SetEnemyFighter(int charId, int stage = 0, int growthLevel = 0, int power = 0, int lv = 0, bool isSpecial = false)
    {
        _enemyFighterMin.Set(charId, stage, growthLevel, power, 0, 0); // 修炼装备没找到，填0
        _enemyGroup.SetFigherInfo(_enemyFighterMin, lv);
        if (OnEnemyInfoChangedEvent != null)
        {
            OnEnemyInfoChangedEvent(isSpecial);
        }
    }

    //单挑boss无战场
    public void ResetPrepareBattle(BattleSystemType systemType, int selfId, int enemyId, int stage, int growthLevel, int power, int lv, List<CharacterExtra> selectCharacterExtra = null, bool isSpecial = false)
    {
        // Must be set before SetSelfFighter and SetSelfSoulResonanceList, which both read
        // _systemType.
        _systemType = systemType;

        SetSelfFighter(selfId);
        SetSelfSoulResonanceList();
        SetEnemyFighter(enemyId, stage, growthLevel, power, lv, isSpecial);
        // IsCurrentCharacterHPFull later reads this list together with _selfFighterMin.Id.
        _selectCharacterExtra = selectCharacterExtra;
    }

    //弹窗开始战斗
    public void ResetPrepareBattle(BattleSystemType systemType, int selfId, int enemyId, List<CharacterExtra> selectCharacterExtra = null)
    {
        _systemType = systemType;
        SetSelfFighter(selfId);
        SetSelfSoulResonanceList();
        // The enemy gets zero stage, growth, power and level, with isSpecial false.
        SetEnemyFighter(enemyId, 0, 0, 0, 0, false);
        _selectCharacterExtra = selectCharacterExtra;
    }

    /// <summary>
    /// 当前选择的归属角色当前血量是否满了
    /// </summary>
    public bool IsCurrentCharacterHPFull()
    {
        // Starts as full and turns false only when an entry whose charId matches the own fighter
        // has hp below 1. A null or empty list, or an own Id of 0 or less, also counts as full.
        // E.g. with own Id 7, an entry {charId 7, hp 0.4} gives false and hp 1.0 gives true.
        bool isFull = true;
        if (_selectCharacterExtra == null || _selectCharacterExtra.Count == 0 || _selfFighterMin.Id <= 0)
        {
            if (Global.DEBUG)
            {
                Debug.Log( string.Format( "currentCharacterid-> {0}, but _selectCharacterExtra is empty!", _selfFighterMin.Id ) );
            }
            return isFull;
        }
        for (int i = 0; i < _selectCharacterExtra.Count; i++)
        {
            if (_selectCharacterExtra[i].charId == _selfFighterMin.Id)
            {
                if (_selectCharacterExtra[i].hp < 1f)
                {
                    isFull = false;
                    break;
                }
            }
        }
        return isFull;
    }

    public void UpdateSelfFighterPower()
    {
        // Rebuilds the single own fighter from its current Id, so its power and any assist bonus
        // are recomputed, then notifies listeners.
        SetSelfFighter(_selfFighterMin.Id);
        if (OnSelfFightPowerChangeEvent != null)
        {
            OnSelfFightPowerChangeEvent();
        }
    }

    // 设置战斗相关信息（战术系统）
    public void ResetPrepareBattle(BattleSystemType systemType, List<int> selfFighterIds, FighterGroup enemyFighter, List<CharacterExtra> selectCharacterExtra = null)
    {
        _systemType = systemType;

        // The caller's ids are copied rather than the list being kept, so later AddSelfFighter and
        // RemoveSelfFighter calls do not touch the caller's list.
        _selfFighterIds.Clear();
        _selfFighterIds.AddRange(selfFighterIds);
        SetSelfFighters();
       
        SetSelfSoulResonanceList();

        // The enemy side is copied from the given group with DeepClone.
        _enemyGroup.DeepClone(enemyFighter);

        _selectCharacterExtra = selectCharacterExtra;
    }

    // 设置战斗相关信息（战场、试炼系统）
    public void ResetPrepareBattle(BattleSystemType systemType, int selfId, int enemyId, string enemyName, int enemyLv, List<CharacterExtra> selectCharacterExtra = null)
    {
        _systemType = systemType;
        SetSelfFighter(selfId);
        SetSelfSoulResonanceList();
        SetEnemyFighter(enemyId, enemyName, enemyLv);
        _selectCharacterExtra = selectCharacterExtra;
    }

    // 设置本方战斗单位（战术系统）
    private void SetSelfFighters()
    {
        // Existing FighterMin entries are reused in place. The list is first trimmed to the id
        // count; then slot i is updated if it existed, otherwise a new entry is appended. When
        // every id is found, 3 old entries and 2 ids remove one entry and update two, while 1 old
        // entry and 3 ids update one and append two.
        List<FighterMin> selfFighterList = _selfGroup.FighterList;
        int lastCount = selfFighterList.Count;
        int curCount = _selfFighterIds.Count;
        if (lastCount > curCount)
        {
            selfFighterList.RemoveRange(curCount, lastCount - curCount);
        }

        GameManager gameMgr = GameManager.Instance;
        MainPlayer player = gameMgr.MainPlayer;
        Character character = null;
        FighterMin fighter;
        for (int i = 0; i < curCount; ++i)
        {
            int charId = _selfFighterIds[i];
            character = player.GetCharacterById(charId);
            // Ids the player does not own are skipped and get no entry.
            if (character == null)
                continue;

            if (lastCount > i)
            {
                fighter = selfFighterList[i];
            }
            else
            {
                fighter = new FighterMin();
                selfFighterList.Add(fighter);
            }
            // Each fighter also carries the effect id and level of its assist soul ability.
            SoulAbilityConfig soulAbilityConfig = SoulAbilityMgr.GetCharacterAssistSoulAbility(charId);
            SoulAbilityInfo soulAbilityInfo = gameMgr.SoulAbilityMgr.GetSoulAbilityInfo(charId, soulAbilityConfig.ID);
            float power = character.FightAbility;
            // In Explore, power comes from BaseFightAbilityLite for this system instead of
            // FightAbility.
            if (_systemType == BattleSystemType.Explore)
            {
                power = character.BaseFightAbilityLite(_systemType);
            }
            fighter.Set(_selfFighterIds[i], character.Stage, character.GrowthLevel, power,
                soulAbilityConfig.EffectId, soulAbilityInfo.SoulAbilityLevel);
            if (i < selfFighterList.Count)
                selfFighterList[i] = fighter;
        }

        // Group-level data comes from the player: level, name and the current soul skeleton stage.
        _selfGroup.SetFigherInfo(player.PlayerInfo.PlayerLevel, player.PlayerInfo.PlayerName, gameMgr.SoulSkeletonMgr.CurStage);
    }

    private void SetSelfSoulResonanceList()
    {
        // Cleared first, so an unsupported system leaves the group with no resonances rather than
        // a stale list.
        _selfGroup.ClearSoulResonanceList();
        if (!SoulResonanceMgr.IsSupport(_systemType))
        {
            return;
        }

        GameManager gameManager = GameManager.Instance;
        SoulResonanceMgr soulResonanceMgr = gameManager.SoulResonanceMgr;
        // GangBattle takes its ids from GangBattleMgr; other supported systems use the player's
        // selected list.
        List<int> soulResonaceIds = 
            _systemType == BattleSystemType.GangBattle? gameManager.GangBattleMgr.SoulResonanceIds : soulResonanceMgr.SelectSoulResonanceList;
        for (int i = 0; i != soulResonaceIds.Count; ++i)
        {
            _selfGroup.AddSoulResonace(soulResonanceMgr.GetSoulResonance(soulResonaceIds[i]));
        }
    }

    // 向本方添加一个战斗单位（战术系统）
    public void AddSelfFighter(int charId)
    {
        // AddSelfFighter never adds an id that is already in the list.
        if (_selfFighterIds.IndexOf(charId) != -1)
            return;

        _selfFighterIds.Add(charId);
        SetSelfFighters();
    }

    // 从本方移除一个战斗单位（战术系统）
    public void RemoveSelfFighter(int charId)
    {
        // Ids that are not in the list are ignored; removal keeps the order of the remaining ids,
        // and the group is rebuilt from them.
        int index = _selfFighterIds.IndexOf(charId);
        if (index == -1)
            return;


        _selfFighterIds.RemoveAt(index);
        SetSelfFighters();
    }
    #endregion
    //属性
    public BattleSystemType SystemType
    {
        get{ return _systemType; }
    }

    public List<CharacterExtra> SelectCharacterExtra
    {
        get { return _selectCharacterExtra; }
    }

    public FighterGroup EnemyGroup
    {
        get { return _enemyGroup; }
    }

    public FighterGroup SelfGroup
    {
        get { return _selfGroup; }
    }

    public List<int> SelfFighterIds
    {
        get { return _selfFighterIds; }
    }
    public int SelfFighterId
    {
        // Read from the group, not from _selfFighterMin.
        get { return _selfGroup.FighterId; }
    }
}
