using System.Collections.Generic;

/// <summary>
/// The story levels: which the player has finished (by difficulty id, level id * 10 + difficulty),
/// the character the player fights with, and starting a prepared level as a battle.
/// </summary>
public class MissionMgr : GameSystem
{
    private HashSet<int> _finishedLevelSet = new HashSet<int>();
    private int _fightingCharacter;
    private int _preparedLevelId;
    private LevelDifficulty _preparedDifficulty = LevelDifficulty.Normal;

    public event Callback OnLevelRecordChangedEvent;
    public event Callback<int> OnFightingCharacterChangedEvent;

    public int FightingCharacter
    {
        get
        {
            return _fightingCharacter;
        }
    }

    public override void Init()
    {
        Singleton<UnityNetWork>.Instance.Protocol.OnResLevelRecordMessage += ResLevelRecordMessage;
        // The character list follows the player's info; the fighting character is taken once the
        // characters it names have come, so its actor can be made.
        Singleton<GameManager>.Instance.MainPlayer.OnCharacterListReceivedEvent += OnCharacterListReceived;
        Singleton<GameManager>.Instance.Battle.OnBattleFinishedEvent += OnBattleFinished;
    }

    /// <summary>
    /// A won story level is reported, so the server records it as finished.
    /// </summary>
    private void OnBattleFinished(bool isSuccess)
    {
        if (!isSuccess || Singleton<GameManager>.Instance.Battle.CurBattleSystemType != BattleSystemType.Mission)
        {
            return;
        }
        ReqLevelResultMessage req = new ReqLevelResultMessage();
        req.DifficultId = GetDifficultId(_preparedLevelId, _preparedDifficulty);
        Singleton<UnityNetWork>.Instance.SendMessage(req);
    }

    public override void Destroy()
    {
        UnityNetWork netWork = Singleton<UnityNetWork>.Instance;
        if (netWork != null)
        {
            netWork.Protocol.OnResLevelRecordMessage -= ResLevelRecordMessage;
        }
        base.Destroy();
    }

    public override void OnLogout()
    {
        _finishedLevelSet.Clear();
        _fightingCharacter = 0;
    }

    private void ResLevelRecordMessage(Message message)
    {
        ResLevelRecordMessage msg = (ResLevelRecordMessage)message;
        _finishedLevelSet.UnionWith(msg.GetFinishedLevelList());
        if (OnLevelRecordChangedEvent != null)
        {
            OnLevelRecordChangedEvent();
        }
    }

    private void OnCharacterListReceived()
    {
        int charId = Singleton<GameManager>.Instance.MainPlayer.PlayerInfo.CurCharacterId;
        if (charId != _fightingCharacter)
        {
            _fightingCharacter = charId;
            if (OnFightingCharacterChangedEvent != null)
            {
                OnFightingCharacterChangedEvent(charId);
            }
        }
    }

    public static int GetDifficultId(int levelId, LevelDifficulty difficulty)
    {
        return levelId * 10 + (int)difficulty;
    }

    public bool IsCompleteFirstLevel()
    {
        int firstLevelId = ConfigManager.Instance.Scene.GetFirstScene().GetFirstLevel().Id;
        return _finishedLevelSet.Contains(GetDifficultId(firstLevelId, LevelDifficulty.Normal));
    }

    /// <summary>
    /// The highest finished difficulty id of that difficulty, 0 when none.
    /// </summary>
    public int GetLastLevelDifficultId(LevelDifficulty difficulty)
    {
        int last = 0;
        foreach (int difficultId in _finishedLevelSet)
        {
            if (LevelConfigs.GetDifficultByDifficultId(difficultId) == difficulty && difficultId > last)
            {
                last = difficultId;
            }
        }
        return last;
    }

    /// <summary>
    /// Finished levels, the first level of a difficulty and the one after the last finished are
    /// open.
    /// </summary>
    public bool IsLevelUnlocked(int difficultId)
    {
        if (_finishedLevelSet.Contains(difficultId))
        {
            return true;
        }
        LevelDifficulty difficulty = LevelConfigs.GetDifficultByDifficultId(difficultId);
        int last = GetLastLevelDifficultId(difficulty);
        if (last == 0)
        {
            int firstLevelId = ConfigManager.Instance.Scene.GetFirstScene().GetFirstLevel().Id;
            return difficultId == GetDifficultId(firstLevelId, difficulty);
        }
        return difficultId == last + 10;
    }

    public void PrepareLevel(int levelId, LevelDifficulty difficulty)
    {
        _preparedLevelId = levelId;
        _preparedDifficulty = difficulty;
    }

    public StartLevelResult StartLevel()
    {
        if (!IsLevelUnlocked(GetDifficultId(_preparedLevelId, _preparedDifficulty)))
        {
            return StartLevelResult.LevelLocked;
        }
        List<int> characterList = new List<int>();
        characterList.Add(_fightingCharacter);
        bool isStarted = Singleton<GameManager>.Instance.Battle.StartBattle(BattleSystemType.Mission, _preparedLevelId, characterList, 0);
        return isStarted ? StartLevelResult.Success : StartLevelResult.InvalidLevel;
    }
}
