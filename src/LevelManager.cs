using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Starts levels: announces the load, loads the scene, waits while a listener holds the start
/// (LevelStartPause), then starts the level. Keeps the actors of the running level by camp.
/// </summary>
public class LevelManager : Singleton<LevelManager>
{
    public string mainLevel = "Main";
    public string loginLevel = "Login";

    private string _curLevel = string.Empty;
    private int _levelStartPauseCount;
    private int _levelFinishPauseCount;
    private Dictionary<Camp, List<ActorBasicState>> _actorDict = new Dictionary<Camp, List<ActorBasicState>>();
    private Dictionary<Camp, int> _sortingOrderDict = new Dictionary<Camp, int>();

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

    public bool IsLevelFinishPaused
    {
        get
        {
            return _levelFinishPauseCount > 0;
        }
    }

    public void StartLevel(string levelName, bool isAsync)
    {
        if (LevelStartLoadingEvent != null)
        {
            LevelStartLoadingEvent(levelName);
        }
        _actorDict.Clear();
        _sortingOrderDict.Clear();
        StartCoroutine(StartLevelImpl(levelName, isAsync));
    }

    private IEnumerator StartLevelImpl(string levelName, bool isAsync)
    {
        LevelLoader levelLoader = Singleton<LevelLoader>.Instance;
        if (isAsync)
        {
            levelLoader.LoadLevelAsync(levelName, true, true);
            while (levelLoader.IsAsyncLoadingLevel)
            {
                yield return null;
            }
        }
        else
        {
            levelLoader.LoadLevel(levelName, true, true);
            // The scene is replaced at the start of the next frame.
            yield return null;
        }
        _curLevel = levelName;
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
}
