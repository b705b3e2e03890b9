using System.Collections.Generic;

/// <summary>
/// Destiny fights. Its settings are the single row of the destiny fight settings table. A fight
/// is the player's fighting character against the fight's enemy in the fight's level; a win gives
/// the fight's rewards. The system opens at the settings' level; the server names the player's
/// next fight.
/// </summary>
public class DestinyMgr : GameSystem
{
    private int _fightId;
    private int _nextFightId;
    private bool _isBattleSuccess;
    private List<ItemInfo> _rewardItems = new List<ItemInfo>();

    public event Callback<bool> DestinyFinishedEvent;

    public bool IsBattleSuccess
    {
        get { return _isBattleSuccess; }
    }

    /// <summary>
    /// The rewards of the last fight; empty after a loss.
    /// </summary>
    public List<ItemInfo> RewardItems
    {
        get { return _rewardItems; }
    }

    public int NextFightId
    {
        get { return _nextFightId; }
    }

    public static DestinyFightSetting GetDestinyFightSetting()
    {
        return Singleton<ConfigManager>.Instance.DestinyFightSettings.GetConfigById(1);
    }

    public override void Init()
    {
        Singleton<GameManager>.Instance.Battle.OnBattleFinishedEvent += OnBattleFinished;
        Singleton<UnityNetWork>.Instance.Protocol.OnResDestinyInfoMessage += ResDestinyInfo;
        Singleton<GameManager>.Instance.MainPlayer.OnPlayerAttributeChangedEvent += OnPlayerAttributeChanged;
    }

    public override void OnStart(bool isInit)
    {
        UpdateSystemUnlockState();
    }

    private void OnPlayerAttributeChanged(PlayerAttributeType type, int changeValue)
    {
        if (type == PlayerAttributeType.Level)
        {
            UpdateSystemUnlockState();
        }
    }

    private void UpdateSystemUnlockState()
    {
        GameManager gameMgr = Singleton<GameManager>.Instance;
        bool isUnlock = gameMgr.MainPlayer.PlayerInfo.PlayerLevel >= GetDestinyFightSetting().NeedPlayerLevel;
        gameMgr.SystemUnLockMgr.UpdateSystemUnlockState(SystemType.Destiny, isUnlock);
    }

    private void ResDestinyInfo(Message msg)
    {
        _nextFightId = (msg as ResDestinyInfoMessage).FightId;
    }

    /// <summary>
    /// Starts the destiny fight, as the system's fight button does; false when it can't start.
    /// </summary>
    public bool StartFight(int fightId)
    {
        DestinyFightConfig config = Singleton<ConfigManager>.Instance.DestinyFightConfigs.GetConfigById(fightId);
        if (config == null)
        {
            return false;
        }
        GameManager gameMgr = Singleton<GameManager>.Instance;
        int selfId = gameMgr.Mission.FightingCharacter;
        gameMgr.BattlePrepareMgr.ResetPrepareBattle(BattleSystemType.Destiny, selfId, config.EnemyId, config.EnemyStage, 0, 0, 0);

        CharacterInfos enemy = new CharacterInfos();
        enemy.CharId = config.EnemyId;
        enemy.StageLevel = config.EnemyStage;
        // The growth a character starts with.
        enemy.GrowthLevel = Singleton<ConfigManager>.Instance.Character.GetConfigById(config.EnemyId).GrowthLevel;
        SkillInfo skill = new SkillInfo();
        skill.SkillId = config.EnemySkill;
        enemy.SkillInfos.Add(skill);
        BattleMgr battleMgr = gameMgr.Battle;
        List<int> characterList = new List<int>();
        characterList.Add(selfId);
        battleMgr.EnemyList.Add(enemy);
        if (!battleMgr.StartBattle(BattleSystemType.Destiny, config.LevelId, characterList, config.TimeLimit))
        {
            battleMgr.EnemyList.Remove(enemy);
            return false;
        }
        _fightId = fightId;
        return true;
    }

    private void OnBattleFinished(bool isSuccess)
    {
        if (Singleton<GameManager>.Instance.Battle.CurBattleSystemType != BattleSystemType.Destiny)
        {
            return;
        }
        _isBattleSuccess = isSuccess;
        _rewardItems.Clear();
        DestinyFightConfig config = Singleton<ConfigManager>.Instance.DestinyFightConfigs.GetConfigById(_fightId);
        for (int i = 0; isSuccess && i < config.Reward.Length; ++i)
        {
            ItemInfo item = new ItemInfo();
            item.ItemId = config.Reward[i].itemId;
            item.ItemCount = config.Reward[i].itemCount;
            _rewardItems.Add(item);
        }
        ReqDestinyFightResultMessage req = new ReqDestinyFightResultMessage();
        req.FightId = _fightId;
        req.IsWin = isSuccess;
        Singleton<UnityNetWork>.Instance.SendMessage(req);
        if (DestinyFinishedEvent != null)
        {
            DestinyFinishedEvent(isSuccess);
        }
    }
}
