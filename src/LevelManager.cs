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

    private string _curLevel = string.Empty;
    private int _levelStartPauseCount;
    private int _levelFinishPauseCount;
    private Dictionary<Camp, List<ActorBasicState>> _actorDict = new Dictionary<Camp, List<ActorBasicState>>();
    private Dictionary<Camp, ActorBasicState> _skeletonDict = new Dictionary<Camp, ActorBasicState>();
    private Dictionary<Camp, int> _sortingOrderDict = new Dictionary<Camp, int>();
    private bool _isBattleStart;
    private ActorController _playerController;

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
