using System.Collections.Generic;

/// <summary>
/// 战斗: one battle at a time, from StartBattle (which loads the level) through its start, its
/// finish and the return to another level.
/// </summary>
public class BattleMgr : GameSystem
{
    public enum BattleQuitType
    {
        None,
        ForceQuit,
    }

    /// <summary>
    /// Raised when the battle level has started.
    /// </summary>
    public event Callback<bool> OnBattleStartEvent;
    /// <summary>
    /// Raised when the fight is over, with whether the player won.
    /// </summary>
    public event Callback<bool> OnBattleFinishedEvent;
    /// <summary>
    /// Raised when the player has left the battle level.
    /// </summary>
    public event Callback OnBattleEndEvent;
    /// <summary>
    /// Raised when the running battle can't go on (the server refused it).
    /// </summary>
    public event Callback OnBattleInvalidEvent;

    private BattleSystemType _curBattleSystemType = BattleSystemType.None;
    private int _levelId;
    private string _sceneName;
    private bool _isBattleSuccess;
    private List<int> _characterList = new List<int>();
    private List<CharacterInfos> _enemyList = new List<CharacterInfos>();
    private float _timeLimit;
    private bool _isInBattle;
    private bool _isBattleRunning;
    private bool _isBattleFinished;
    private bool _isBattleLocked;
    private List<FightSkillInfo> _playerPetSkillList = new List<FightSkillInfo>();
    private List<FightSkillInfo> _enemyPetSkillList = new List<FightSkillInfo>();
    private Dictionary<Camp, GlobalBattleAttributeInfo> _globalAttributes = new Dictionary<Camp, GlobalBattleAttributeInfo>();

    public BattleSystemType CurBattleSystemType
    {
        get { return _curBattleSystemType; }
    }

    /// <summary>
    /// The result of the last finished fight.
    /// </summary>
    public bool IsBattleSuccess
    {
        get { return _isBattleSuccess; }
    }

    /// <summary>
    /// The ids of the player's fighting characters.
    /// </summary>
    public List<int> CharacterList
    {
        get { return _characterList; }
    }

    /// <summary>
    /// The enemy's line-up, filled before StartBattle by a system whose enemies come from the
    /// server; empty for a level that brings its own.
    /// </summary>
    public List<CharacterInfos> EnemyList
    {
        get { return _enemyList; }
    }

    /// <summary>
    /// 战斗限时(秒)
    /// </summary>
    public float TimeLimit
    {
        get { return _timeLimit; }
    }

    /// <summary>
    /// From StartBattle until the player has left the battle level.
    /// </summary>
    public bool IsInBattle
    {
        get { return _isInBattle; }
    }

    /// <summary>
    /// From the start of the battle level until the fight is over.
    /// </summary>
    public bool IsBattleRunning
    {
        get { return _isBattleRunning; }
    }

    /// <summary>
    /// Held by a system that owns the current battle; no other battle starts meanwhile.
    /// </summary>
    public bool IsBattleLocked
    {
        get { return _isBattleLocked; }
        set { _isBattleLocked = value; }
    }

    public List<FightSkillInfo> PlayerPetSkillList
    {
        get { return _playerPetSkillList; }
    }

    public List<FightSkillInfo> EnemyPetSkillList
    {
        get { return _enemyPetSkillList; }
    }

    public override void OnLogout()
    {
        if (_isInBattle)
        {
            LeaveBattle();
        }
        _isBattleLocked = false;
    }

    /// <summary>
    /// Loads the level of the battle. Refused while another battle is on or locked, or when the
    /// level has no config.
    /// </summary>
    public bool StartBattle(BattleSystemType type, int levelId, List<int> characterList, int timeLimit)
    {
        if (_isInBattle || _isBattleLocked)
        {
            return false;
        }
        LevelConfig config = ConfigManager.Instance.Level.GetConfigById(levelId);
        if (config == null)
        {
            return false;
        }

        _curBattleSystemType = type;
        _levelId = levelId;
        _characterList.Clear();
        if (characterList != null)
        {
            _characterList.AddRange(characterList);
        }
        _timeLimit = timeLimit;
        _playerPetSkillList.Clear();
        _enemyPetSkillList.Clear();
        // The player's pet fights beside the line-up with the skills it wears.
        List<SkilBoxInfo> skillBoxes = Singleton<GameManager>.Instance.PetMgr.SkiiBoxInfoList;
        for (int i = 0; i < skillBoxes.Count; ++i)
        {
            if (skillBoxes[i].IsEquipment == 1)
            {
                FightSkillInfo petSkill = new FightSkillInfo();
                petSkill.SkillId = skillBoxes[i].SkillId;
                petSkill.SkillLevel = skillBoxes[i].SkillLevel;
                _playerPetSkillList.Add(petSkill);
            }
        }
        _globalAttributes.Clear();
        _isInBattle = true;
        _isBattleRunning = false;
        _isBattleFinished = false;
        _isBattleSuccess = false;
        _sceneName = config.SceneName;

        // The level's scene skills take effect on each side when its scene loads; their templates
        // and their buffs' may still be loading in the background.
        Singleton<SceneSkillManager>.Instance.LoadTemplate();
        Singleton<SceneBuffManager>.Instance.LoadTemplate();
        Singleton<SceneSkillUtil>.Instance.Init(ToFightSkills(config.PlayerSceneSkills), ToFightSkills(config.EnemySceneSkills));
        LevelManager levelMgr = Singleton<LevelManager>.Instance;
        levelMgr.LevelStartEvent += OnLevelStart;
        levelMgr.StartLevel(config.SceneName, false);
        return true;
    }

    private static List<FightSkillInfo> ToFightSkills(int[] skillIds)
    {
        List<FightSkillInfo> skills = new List<FightSkillInfo>();
        for (int i = 0; skillIds != null && i < skillIds.Length; ++i)
        {
            FightSkillInfo skill = new FightSkillInfo();
            skill.SkillId = skillIds[i];
            skill.SkillLevel = 1;
            skills.Add(skill);
        }
        return skills;
    }

    /// <summary>
    /// Ends the fight, called by the level when it is won or lost.
    /// </summary>
    public void FinishBattle(bool isSuccess)
    {
        if (!_isBattleRunning)
        {
            return;
        }
        _isBattleRunning = false;
        _isBattleFinished = true;
        _isBattleSuccess = isSuccess;
        if (OnBattleFinishedEvent != null)
        {
            OnBattleFinishedEvent(isSuccess);
        }
    }

    /// <summary>
    /// Gives the battle up as lost and returns to the main level.
    /// </summary>
    public void CancelBattle(BattleQuitType quitType)
    {
        if (!_isInBattle)
        {
            return;
        }
        FinishBattle(false);
        _isBattleFinished = true;
        LevelManager levelMgr = Singleton<LevelManager>.Instance;
        levelMgr.StartLevel(levelMgr.MainLevel, false);
    }

    /// <summary>
    /// Tells the battle screens that the running battle can't go on.
    /// </summary>
    public void InvalidBattle()
    {
        if (_isInBattle && OnBattleInvalidEvent != null)
        {
            OnBattleInvalidEvent();
        }
    }

    public GlobalBattleAttributeInfo GetGlobalAttribute(Camp camp)
    {
        GlobalBattleAttributeInfo info = null;
        if (!_globalAttributes.TryGetValue(camp, out info))
        {
            info = new GlobalBattleAttributeInfo();
            _globalAttributes.Add(camp, info);
        }
        return info;
    }

    /// <summary>
    /// The first level start after StartBattle is the battle level; the next one, once the fight
    /// is over, is the way out of it, unless the battle level itself was loaded again.
    /// </summary>
    private void OnLevelStart()
    {
        if (_isBattleFinished && Singleton<LevelManager>.Instance.CurLevel == _sceneName)
        {
            _isBattleFinished = false;
        }
        if (!_isBattleRunning && !_isBattleFinished)
        {
            _isBattleRunning = true;
            if (OnBattleStartEvent != null)
            {
                OnBattleStartEvent(true);
            }
        }
        else if (_isBattleFinished)
        {
            LeaveBattle();
        }
    }

    private void LeaveBattle()
    {
        LevelManager levelMgr = Singleton<LevelManager>.Instance;
        if (levelMgr != null)
        {
            levelMgr.LevelStartEvent -= OnLevelStart;
        }
        _isInBattle = false;
        _isBattleRunning = false;
        _isBattleFinished = false;
        _curBattleSystemType = BattleSystemType.None;
        _enemyList.Clear();
        if (OnBattleEndEvent != null)
        {
            OnBattleEndEvent();
        }
    }

    public static SystemType GetSystemType(BattleSystemType type)
    {
        switch (type)
        {
            case BattleSystemType.Destiny:
                return SystemType.Destiny;
            case BattleSystemType.SoulTrial:
                return SystemType.Soultrial;
            case BattleSystemType.Mission:
                return SystemType.Levels;
            case BattleSystemType.Arena:
                return SystemType.Arena;
            case BattleSystemType.Butterfly:
                return SystemType.Butterfly;
            case BattleSystemType.GangActivity:
                return SystemType.GangInstance;
            case BattleSystemType.LimitArena:
                return SystemType.LimitArena;
            case BattleSystemType.MemoryRoad:
                return SystemType.MemoryRoad;
            case BattleSystemType.Unlimit:
                return SystemType.Unlimit;
            case BattleSystemType.GangBattle:
                return SystemType.GangBattle;
            case BattleSystemType.TopArena:
                return SystemType.TopArena;
            case BattleSystemType.AdvanceTrial:
                return SystemType.AdvanceTrial;
            case BattleSystemType.Escort:
                return SystemType.Escort;
            case BattleSystemType.WorldBoos:
                return SystemType.WorldBoss;
            case BattleSystemType.Warriors:
                return SystemType.Warriors;
            case BattleSystemType.IchigoTrial:
                return SystemType.Trial;
            case BattleSystemType.Explore:
                return SystemType.Explore;
        }
        return SystemType.None;
    }
}
