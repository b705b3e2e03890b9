using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts levels: announces the load and loads the scene; when a scene has loaded, waits while a
/// listener holds the start (LevelStartPause), then starts the level. Keeps the actors of the
/// running level by camp.
/// </summary>
public class LevelManager : Singleton<LevelManager>
{
    public string mainLevel = "Main";
    public string loginLevel = "Login";
    /// <summary>
    /// The last fighter's death plays for this long (seconds) before the level ends.
    /// </summary>
    public float dyingTime = 1.5f;

    private string _curLevel = string.Empty;
    private int _levelStartPauseCount;
    private int _levelFinishPauseCount;
    private Dictionary<Camp, List<ActorBasicState>> _actorDict = new Dictionary<Camp, List<ActorBasicState>>();
    private Dictionary<Camp, ActorBasicState> _skeletonDict = new Dictionary<Camp, ActorBasicState>();
    private Dictionary<Camp, int> _sortingOrderDict = new Dictionary<Camp, int>();
    private bool _isBattleStart;
    private ActorController _playerController;
    private bool _isLevelFinishing;
    private bool _isScenePaused;
    private bool _isActorPaused;

    public event Callback<string> LevelStartLoadingEvent;
    public event Callback LevelLoadedEvent;
    public event Callback LevelPreStartEvent;
    public event Callback LevelStartEvent;
    public event Callback<LevelSceneEventType> LevelSceneEvent;
    public event Callback<bool> LevelFinishingEvent;
    public event Callback LevelFinishedEvent;
    public event Callback<ActorBasicState> PlayerSpawnEvent;
    public event Callback<ActorBasicState> PlayerDyingEvent;
    public event Callback<ActorBasicState, bool> BossAppearEvent;
    public event Callback<ActorBasicState> BossDyingEvent;
    public event Callback EnemyDyingEvent;
    public event Callback<bool, bool> ScenePauseEvent;
    public event Callback<bool> ActorPauseEvent;

    public string MainLevel
    {
        get
        {
            return mainLevel;
        }
    }

    /// <summary>
    /// The controller of the player's own actor.
    /// </summary>
    public ActorController PlayerController
    {
        get
        {
            return _playerController;
        }
        set
        {
            _playerController = value;
        }
    }

    public string CurLevel
    {
        get
        {
            return _curLevel;
        }
    }

    public bool IsMainLevel
    {
        get
        {
            return _curLevel == mainLevel;
        }
    }

    public bool IsLoginLevel
    {
        get
        {
            return _curLevel == loginLevel;
        }
    }

    /// <summary>
    /// True from the start of a battle level until the next level starts loading.
    /// </summary>
    public bool IsBattleStart
    {
        get
        {
            return _isBattleStart;
        }
    }

    public bool IsLevelFinishPaused
    {
        get
        {
            return _levelFinishPauseCount > 0;
        }
    }

    public bool IsScenePaused
    {
        get
        {
            return _isScenePaused;
        }
    }

    public bool IsActorPaused
    {
        get
        {
            return _isActorPaused;
        }
    }

    protected override void Awake()
    {
        base.Awake();
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    protected override void OnDestroy()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
        base.OnDestroy();
    }

    /// <summary>
    /// Announces the level and loads its scene; the level starts once the scene has loaded.
    /// </summary>
    public void StartLevel(string levelName, bool isAsync)
    {
        if (LevelStartLoadingEvent != null)
        {
            LevelStartLoadingEvent(levelName);
        }
        _isBattleStart = false;
        _isLevelFinishing = false;
        _actorDict.Clear();
        _skeletonDict.Clear();
        _sortingOrderDict.Clear();
        LevelLoader levelLoader = Singleton<LevelLoader>.Instance;
        if (isAsync)
        {
            levelLoader.LoadLevelAsync(levelName, true, true);
        }
        else
        {
            levelLoader.LoadLevel(levelName, true, true);
        }
    }

    /// <summary>
    /// Every loaded scene is a level: its UI group is chosen, then listeners of LevelLoadedEvent
    /// may hold the start (LevelStartPause) while they prepare it.
    /// </summary>
    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        _curLevel = scene.name;
        UIManager uiMgr = Singleton<UIManager>.Instance;
        if (uiMgr != null)
        {
            uiMgr.CurUiGroupType = IsLoginLevel ? UIGroupType.Login : (IsMainLevel ? UIGroupType.Main : UIGroupType.Battle);
        }
        StartCoroutine(StartLevelImpl(scene.name));
    }

    private IEnumerator StartLevelImpl(string levelName)
    {
        if (Global.LOG)
        {
            Debug.Log("Level loaded: " + levelName);
        }
        if (LevelLoadedEvent != null)
        {
            LevelLoadedEvent();
        }
        if (LevelSceneEvent != null)
        {
            LevelSceneEvent(LevelSceneEventType.ScenePreLoaded);
        }
        // Listeners of LevelLoadedEvent hold the start from their own coroutines.
        yield return null;
        while (_levelStartPauseCount > 0)
        {
            yield return null;
        }
        if (LevelPreStartEvent != null)
        {
            LevelPreStartEvent();
        }
        if (LevelSceneEvent != null)
        {
            LevelSceneEvent(LevelSceneEventType.LevelInitialized);
        }
        _isBattleStart = !IsMainLevel && !IsLoginLevel;
        ActorPause(false);
        if (LevelStartEvent != null)
        {
            LevelStartEvent();
        }
    }

    public void LevelStartPause()
    {
        ++_levelStartPauseCount;
    }

    public void LevelStartResume()
    {
        if (_levelStartPauseCount > 0)
        {
            --_levelStartPauseCount;
        }
    }

    public void LevelFinishPause()
    {
        ++_levelFinishPauseCount;
    }

    public void LevelFinishResume()
    {
        if (_levelFinishPauseCount > 0)
        {
            --_levelFinishPauseCount;
        }
    }

    /// <summary>
    /// Stops (true) or restarts the level's time; the second value tells whether the pause menu
    /// is shown.
    /// </summary>
    public void ScenePause(bool isPaused, bool isShowMenu = true)
    {
        _isScenePaused = isPaused;
        Time.timeScale = isPaused ? 0f : 1f;
        if (ScenePauseEvent != null)
        {
            ScenePauseEvent(isPaused, isShowMenu);
        }
    }

    /// <summary>
    /// Stops (true) or restarts the actors' own decisions; the level's time goes on.
    /// </summary>
    public void ActorPause(bool isPaused)
    {
        _isActorPaused = isPaused;
        foreach (List<ActorBasicState> actors in _actorDict.Values)
        {
            for (int i = 0; i < actors.Count; ++i)
            {
                EnableBehavior(actors[i], !isPaused && actors[i].IsAlive);
            }
        }
        if (ActorPauseEvent != null)
        {
            ActorPauseEvent(isPaused);
        }
    }

    /// <summary>
    /// Adds a spawned fighter to its camp: the player's are announced as spawned, the enemy's as
    /// appearing bosses. When a camp has no live fighter left the level finishes.
    /// </summary>
    public void AddActor(ActorBasicState actor, Camp camp)
    {
        GetActorList(camp).Add(actor);
        actor.OnDyingEvent += OnActorDying;
        if (camp == Camp.Player)
        {
            if (PlayerSpawnEvent != null)
            {
                PlayerSpawnEvent(actor);
            }
        }
        else if (BossAppearEvent != null)
        {
            BossAppearEvent(actor, true);
        }
    }

    /// <summary>
    /// Turns the fighter's behaviour FSM, which decides its attacks, on or off.
    /// </summary>
    private static void EnableBehavior(ActorBasicState actor, bool isEnabled)
    {
        PlayMakerFSM fsm = ActionUtils.GetGameObjectFsm(actor.gameObject, Global.PLAYER_SIMULATE_FSM);
        if (fsm != null)
        {
            fsm.enabled = isEnabled;
        }
    }

    private void OnActorDying(ActorBasicState actor)
    {
        actor.OnDyingEvent -= OnActorDying;
        EnableBehavior(actor, false);
        Camp camp = actor.Attack.Camp;
        if (camp == Camp.Player)
        {
            if (PlayerDyingEvent != null)
            {
                PlayerDyingEvent(actor);
            }
        }
        else
        {
            if (EnemyDyingEvent != null)
            {
                EnemyDyingEvent();
            }
            if (BossDyingEvent != null)
            {
                BossDyingEvent(actor);
            }
        }
        if (FindOneLiveActor(camp) == null)
        {
            StartCoroutine(FinishLevelAfterDying(camp != Camp.Player));
        }
    }

    private IEnumerator FinishLevelAfterDying(bool isWin)
    {
        yield return new WaitForSeconds(dyingTime);
        FinishLevel(isWin);
    }

    /// <summary>
    /// Ends the running battle level once: announces it, waits while an effect holds the finish
    /// (LevelFinishPause), then hands the result to the battle.
    /// </summary>
    public void FinishLevel(bool isWin)
    {
        if (!_isBattleStart || _isLevelFinishing)
        {
            return;
        }
        _isLevelFinishing = true;
        foreach (List<ActorBasicState> actors in _actorDict.Values)
        {
            for (int i = 0; i < actors.Count; ++i)
            {
                EnableBehavior(actors[i], false);
            }
        }
        if (LevelFinishingEvent != null)
        {
            LevelFinishingEvent(isWin);
        }
        StartCoroutine(FinishLevelImpl(isWin));
    }

    private IEnumerator FinishLevelImpl(bool isWin)
    {
        while (IsLevelFinishPaused)
        {
            yield return null;
        }
        Singleton<GameManager>.Instance.Battle.FinishBattle(isWin);
        if (LevelFinishedEvent != null)
        {
            LevelFinishedEvent();
        }
    }

    /// <summary>
    /// The player's first fighter, null when none stands.
    /// </summary>
    public ActorBasicState MainPlayer
    {
        get
        {
            List<ActorBasicState> players = GetActorList(Camp.Player);
            return players.Count > 0 ? players[0] : null;
        }
    }

    public List<ActorBasicState> GetActorList(Camp camp)
    {
        List<ActorBasicState> actors;
        if (!_actorDict.TryGetValue(camp, out actors))
        {
            actors = new List<ActorBasicState>();
            _actorDict.Add(camp, actors);
        }
        return actors;
    }

    /// <summary>
    /// The camp's skeleton (its summoned actor), null when it has none.
    /// </summary>
    public ActorBasicState FindSkeleton(Camp camp)
    {
        ActorBasicState skeleton;
        _skeletonDict.TryGetValue(camp, out skeleton);
        return skeleton;
    }

    /// <summary>
    /// The living actor of the camp with the least health, null when none lives.
    /// </summary>
    public ActorBasicState FindFrailestActor(Camp camp)
    {
        ActorBasicState frailest = null;
        List<ActorBasicState> actors = GetActorList(camp);
        for (int i = 0; i < actors.Count; ++i)
        {
            if (actors[i].IsAlive && (frailest == null || actors[i].Health < frailest.Health))
            {
                frailest = actors[i];
            }
        }
        return frailest;
    }

    /// <summary>
    /// A living actor of the camp picked at random, null when none lives.
    /// </summary>
    public ActorBasicState FindOneLiveActor(Camp camp)
    {
        List<ActorBasicState> alive = GetActorList(camp).FindAll(actor => actor.IsAlive);
        return alive.Count == 0 ? null : alive[Random.Range(0, alive.Count)];
    }

    public static string GetSortingLayerByCamp(Camp camp)
    {
        return camp == Camp.Player ? SortingLayers.PLAYER : SortingLayers.ENEMY;
    }

    /// <summary>
    /// The next sorting order of the camp, so later actors draw over earlier ones.
    /// </summary>
    public int AdvanceSortingOrder(Camp camp)
    {
        int order;
        _sortingOrderDict.TryGetValue(camp, out order);
        ++order;
        _sortingOrderDict[camp] = order;
        return order;
    }
}
