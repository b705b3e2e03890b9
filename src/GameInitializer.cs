/*
 * Drives game startup in one of two modes. When isLoadAllOnInit is set, Awake loads configs,
 * prefabs and templates synchronously. Otherwise Start runs GameInitAsync, which loads the first
 * prefabs, configs and first level, subscribes to login state changes, and then preloads
 * game-start prefabs in batches. Counters decremented by the load callbacks gate progress:
 * GameStartAsync calls OnGameStart only after init has finished and every game-start prefab has
 * reported back. Separately, a list of AsyncTask callbacks runs one at a time from a 0.05 s timer,
 * and WaitForAsyncTask lets a caller block on a task or run it inline.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

public class GameInitializer : Singleton<GameInitializer> {
	public string firstLevel = string.Empty;
	public string loginLevel = "Login";

	public bool isLoadAllOnInit;
	public List<TagNamePair> firstLoadPrefabList;
	public List<TagNamePair> gameStartAsyncPreloadPrefabList;
	public List<NeedAdaptiveMachine> needAdaptiveMachineList;
	public AdaptiveMachine editorMachine;

	/// <summary>
	/// Outstanding first-load prefabs. CreateInstance decrements this count and GameInitAsync waits
	/// for it to reach zero.
	/// </summary>
	private int _asyncLoadCount;
  /// <summary>
  /// Outstanding game-start prefabs. LoadGameStarPrefabs sets this to the list size,
  /// CreateGameStartPreloadInstance decrements it per loaded prefab, and GameStartAsync waits for
  /// zero.
  /// </summary>
  private int _asyncGameStarLoadCount;
  /// <summary>
  /// Last list index already requested, plus (next field) the number of batches issued.
  /// IELoadGameStarPrefabs uses both to split the list across calls.
  /// </summary>
  private int _asyncGameStarLoadIndex;
  private int _ieCount;
	private bool _isGameLoaded;
	private bool _isGameInit;
	private bool _gameStartPreloaded;
	
  /// <summary>
  /// Seconds GameInitAsync waits after OnGameInit before issuing low-priority preloads.
  /// </summary>
  public float preloadOnGameInitWaitTime = 5f;

  public event Callback GameLoadedEvent;
  public event Callback GameInitEvent;

  public bool IsGameLoaded {
    get {
      return _isGameLoaded;
    }
  }

  #region AsyncTask
  /// <summary>
  /// A callback run once, either on the thread pool through Begin or inline through Excute. The
  /// flags are written with Interlocked because the pool thread updates them while the main thread
  /// reads them. The event lets Excute block until the pool thread has finished.
  /// </summary>
  public class AsyncTask {
    private int _id;
    private WaitCallback _callBack;
    private System.Object _state;
    private int _isRunning;
    private int _isFinished;
    private System.Threading.ManualResetEvent _finishEvent = new System.Threading.ManualResetEvent(false);

    public AsyncTask(int id, WaitCallback callBack, System.Object state) {
      _id = id;
      _callBack = callBack;
      _state = state;
    }

    public int Id {
      get { return _id; }
    }

    public bool IsRunning {
      get { return _isRunning == 1; }
      private set { System.Threading.Interlocked.Exchange(ref _isRunning, value ? 1 : 0); }
    }

    public bool IsFinished {
      get { return _isFinished == 1; }
      private set { System.Threading.Interlocked.Exchange(ref _isFinished, value ? 1 : 0); }
    }

    /// <summary>
    /// A running or finished task is never queued again, so the callback reaches the pool at most
    /// once.
    /// </summary>
    public void Begin() {
      if (IsRunning || IsFinished) {
        if (Global.DEBUG) {
          Debug.LogWarning("Async task is all ready running or finished!");
        }

        return;
      }

      IsRunning = true;

      ThreadPool.QueueUserWorkItem(new WaitCallback(CallBack));
    }

    /// <summary>
    /// Already finished returns at once. Running on the pool blocks the caller until the callback
    /// sets the event. Never started runs the callback on the calling thread and marks it finished,
    /// so AsyncTaskTick later drops it without starting it.
    /// </summary>
    public void Excute() {
      if (IsFinished) {
        if (Global.DEBUG) {
          Debug.LogWarning("Async task is all ready finished!");
        }

        return;
      }

      if (IsRunning) {
        _finishEvent.WaitOne();

        if (Global.DEBUG) {
          Debug.LogWarning(string.Format("Finish wait async task {0}!", _id));
        }

        return;
      }

      _callBack(_state);

      IsFinished = true;
    }

    /// <summary>
    /// IsFinished and the event are set only after the callback returns, so a thread waiting in
    /// Excute never resumes before the work is done.
    /// </summary>
    private void CallBack(System.Object state) {
      _callBack(_state);

      IsRunning = false;
      IsFinished = true;
      _finishEvent.Set();
    }
  }

  private List<AsyncTask> _asyncTaskList = new List<AsyncTask>();
  private int _asyncTaskId;
  private TimerEvent _asyncTaskTimer;

  /// <summary>
  /// Only the head of the list is ever started, so tasks run one after another in the order they
  /// were added. When the list empties the timer is cancelled, and AddAsyncTask creates a new one.
  /// </summary>
  private void AsyncTaskTick() {
    if (_asyncTaskList.Count == 0) {
      _asyncTaskTimer.Cancel();
      _asyncTaskTimer = null;
      return;
    }

    AsyncTask task = _asyncTaskList[0];

    if (task.IsFinished) {
      _asyncTaskList.RemoveAt(0);

      if (_asyncTaskList.Count > 0) {
        _asyncTaskList[0].Begin();
      }
    } else if (!task.IsRunning) {
      task.Begin();
    }
  }

  /// <summary>
  /// Ids start at 1 and grow by one per call. The task is not started here; it starts on a later
  /// tick once it reaches the head.
  /// </summary>
  public int AddAsyncTask(WaitCallback callBack, System.Object state) {
    if (_asyncTaskTimer == null) {
      _asyncTaskTimer = Singleton<TimerEventMgr>.Instance.Add(0f, AsyncTaskTick, 0, 0.05f, TimeType.Unscaled);
    }

    ++_asyncTaskId;
    _asyncTaskList.Add(new AsyncTask(_asyncTaskId, callBack, state));

    return _asyncTaskId;
  }

  /// <summary>
  /// Returns only once the task's callback has run. An id already removed after finishing just logs
  /// a warning.
  /// </summary>
  public void WaitForAsyncTask(int taskId) {
    bool hasFound = false;

    for (int i = 0; i < _asyncTaskList.Count; ++i) {
      AsyncTask task = _asyncTaskList[i];

      if (task.Id == taskId) {
        task.Excute();
        hasFound = true;
        break;
      }
    }

    if (!hasFound) {
      Debug.LogWarning(string.Format("Invalid taskId {0}!", taskId));
    }
  }
  #endregion 

	/// <summary>
	/// In load-all mode every preload step runs here synchronously, and _gameStartPreloaded is set,
	/// so the game-start prefabs are treated as already loaded.
	/// </summary>
	protected override void Awake() {
    base.Awake();

    DG.Tweening.DOTween.defaultRecyclable = true;
    DG.Tweening.DOTween.defaultTimeScaleIndependent = true;

		if (isLoadAllOnInit) {
			if (Global.DEBUG) {
				Debug.LogWarning("Load all global components on init for protype.");
			}

			GameLoadedPreload();
			GameInitPreload();
			CreatePlayerPreload();
			LoginPreload();
			GameStartPreload();
			_gameStartPreloaded = true;

			OnGameLoaded();
			OnGameInit();

			Singleton<LoginManager>.Instance.OnLoginStateChangedEvent += OnLoginStateChanged;
		}
	}
  
	/// <summary>
	/// In load-all mode only the first level remains, loaded synchronously. The async mode starts
	/// its whole sequence here.
	/// </summary>
	private void Start() {
		float time = Time.realtimeSinceStartup;

		if (isLoadAllOnInit) {
			if (firstLevel != string.Empty) {
				Singleton<LevelLoader>.Instance.LoadLevel(firstLevel, true, true);
			}
		} else {
			StartCoroutine(GameInitAsync());
		}
	}

	/// <summary>
	/// Detaches from login events and stops the task timer, so neither calls into this object after
	/// it is destroyed.
	/// </summary>
	protected override void OnDestroy() {
		LoginManager loginMgr = Singleton<LoginManager>.Instance;
		if (loginMgr != null) {
			loginMgr.OnLoginStateChangedEvent -= OnLoginStateChanged;
		}

    if (_asyncTaskTimer != null) {
      _asyncTaskTimer.Cancel();
      _asyncTaskTimer = null;
    }
		
		base.OnDestroy();
	}
	
	/// <summary>
	/// In both modes, a non-rapid login runs OnGameLogout with the reconnect flag before
	/// OnGameLogin, so state from an earlier session is reset. A rapid login skips the logout.
	/// </summary>
	private void OnLoginStateChanged(LoginState state) {
		LoginManager loginMgr = Singleton<LoginManager>.Instance;
		GameManager gameMgr = Singleton<GameManager>.Instance;
    if (isLoadAllOnInit) {
            switch (state) {
                case LoginState.Connected:
                    if (!_gameStartPreloaded) {
                        StartCoroutine(IELoadGameStarPrefabs());
                    }
                    break;
                case LoginState.LoginSuccessNoPlayer:
                    break;
                case LoginState.LoginSuccess:
                    if (!loginMgr.IsRapidLogin) {
                        gameMgr.OnGameLogout(loginMgr.IsReconnectLogin);
                    }

                    gameMgr.OnGameLogin(!loginMgr.IsRapidLogin, loginMgr.IsReconnectLogin);
                    break;
                case LoginState.GameStart:
                    gameMgr.OnGameStart(!loginMgr.IsRapidLogin);

                    if (loginMgr.IsAutoStartGame) {
                        StartFirstLevel();
                    }

                    break;
                case LoginState.Logout:
                    Logout();
                    break;
                default:
                    break;
            }
    }
    else {
      switch (state) {

        // Requests the next batch of game-start prefabs, normally the remainder after the first
        // batch issued by LoadGameStarPrefabs.
        case LoginState.Connected:
          StartCoroutine(IELoadGameStarPrefabs());
          break;
        case LoginState.LoginSuccessNoPlayer:
          CreatePlayerPreloadAsync();
          break;
        case LoginState.LoginSuccess:
          LoginPreloadAsync();

          if (!loginMgr.IsRapidLogin) {
            gameMgr.OnGameLogout(loginMgr.IsReconnectLogin);
          }

          gameMgr.OnGameLogin(!loginMgr.IsRapidLogin, loginMgr.IsReconnectLogin);
          break;
        // Game start is not reported here. GameStartAsync waits for init and the game-start
        // prefabs first.
        case LoginState.GameStart:
                    HttpLogMgr.SendLog(1, "开始加载资源!");
                    StartCoroutine(GameStartAsync());
          break;
        case LoginState.Logout:
          Logout();
          break;
        default:
          break;
      }
    }
  }

  /// <summary>
  /// On the first call, requests indices 0 through count/3 inclusive, capped at IeCount when given
  /// (-1 means no cap). With 12 entries and IeCount 3, count/3 is 4, capped to 3, so indices 0 to 3
  /// are requested. All requests are issued before the single end-of-frame yield. Each result comes
  /// back through CreateGameStartPreloadInstance.
  /// </summary>
  private IEnumerator IELoadGameStarPrefabs(int IeCount =-1) {
       ResourceManager resourceManager = Singleton<ResourceManager>.Instance;
        List<TagNamePair> GameStartPreloadList = Singleton<GameManager>.Instance.GameStartPreloadList;
        int count = GameStartPreloadList.Count;

      if (_asyncGameStarLoadIndex == 0) {
           int startIndex = count / 3;
           if (IeCount != -1 && startIndex > IeCount)
           {
            startIndex = IeCount;
           }
            for (int i = 0; i <= startIndex && i < count; i++) {
                resourceManager.LoadPrefabAsync<Transform>(GameStartPreloadList[i].name, ResourcePriority.Normal, true, CreateGameStartPreloadInstance);
            }
                _asyncGameStarLoadIndex =startIndex;
                _ieCount +=1;
      } else if(_ieCount == 1) {
           // The second call loads every remaining index and then moves the start index to
           // the last index, so a third call loads nothing further.
           int endIndex = count - 1; 
            for (int i = _asyncGameStarLoadIndex+1; i < count; i++) {
                resourceManager.LoadPrefabAsync<Transform>(GameStartPreloadList[i].name, ResourcePriority.Normal, true, CreateGameStartPreloadInstance);
            }
            _asyncGameStarLoadIndex = endIndex;
            _ieCount +=1;
      }else{
         for(int i = _asyncGameStarLoadIndex+1;i<count; i++ ) {
            resourceManager.LoadPrefabAsync<Transform>(GameStartPreloadList[i].name, ResourcePriority.Normal, true, CreateGameStartPreloadInstance);
        }
      }
       yield return new WaitForEndOfFrame();
  }


  /// <summary>
  /// Resets the batch state and sets the counter to the full list size before the first batch, so
  /// GameStartAsync waits for every entry. When preloading already happened, the counter is zeroed
  /// instead so nothing waits.
  /// </summary>
  private void LoadGameStarPrefabs() {
        if (_gameStartPreloaded == false) {
            ResourceManager resourceManager = Singleton<ResourceManager>.Instance;
            List<TagNamePair> GameStartPreloadList = Singleton<GameManager>.Instance.GameStartPreloadList;
            int count = GameStartPreloadList.Count;
            _asyncGameStarLoadCount = count;
            _asyncGameStarLoadIndex = 0;
            _ieCount = 0;

            StartCoroutine(IELoadGameStarPrefabs(3));
            ConfigManager.Instance.LoadConversationConfig();
            TaskManager.Instance.LoadTemplate();
            PassiveSkillManager.Instance.LoadTemplate();
            BuffManager.Instance.LoadTemplate();
            SceneBuffManager.Instance.LoadTemplateAsync();
            SceneSkillManager.Instance.LoadTemplateAsync();
        } else {
            _asyncGameStarLoadCount = 0;
        }
    }

    private void OnGameLoaded() {
        _isGameLoaded = true;

        if (GameLoadedEvent != null) {
            GameLoadedEvent();
        }
    }

	private void OnGameInit() {
		_isGameInit = true;

    if (GameInitEvent != null) {
      GameInitEvent();
    }
  }

  /// <summary>
  /// Each wait gates the next step. First all first-load prefabs report back, then configs load.
  /// Next the first level loads, and it is activated only after screen resolution setup (when
  /// present) and the async level load have both finished. Then OnGameInit fires and the template
  /// loads are started.
  /// </summary>
  private IEnumerator GameInitAsync() {
    ConfigManager configMgr = ConfigManager.Instance;
		configMgr.Preload();

    ResourceManager resourceMgr = ResourceManager.Instance;
		int count = _asyncLoadCount = firstLoadPrefabList.Count;
		for (int i = 0; i < count; ++i) {
			resourceMgr.LoadPrefabAsync<Transform>(firstLoadPrefabList[i].name, ResourcePriority.Normal, true, CreateInstance);
		}

		while (_asyncLoadCount > 0) {
			yield return null;
		}

    LoginManager loginMgr = Singleton<LoginManager>.Instance;
    // Subscribing only after the first prefabs exist means login state changes raised earlier are
    // not seen by this object.
    loginMgr.OnLoginStateChangedEvent += OnLoginStateChanged;

    float startTime = Time.realtimeSinceStartup;
    OnGameLoaded();
        HttpLogMgr.SendLog(2, "OnGameLoaded func end!");

		yield return StartCoroutine(configMgr.LoadAsync());

		startTime = Time.realtimeSinceStartup;
		LoadFirstLevel();

		InitScreenResolution initScreenResolution = SceneSingleton<InitScreenResolution>.Instance;
        if (initScreenResolution != null)
        {
		    while (!initScreenResolution.IsSuccess)
            {
			    yield return null;
		    }
        }

		HttpLogMgr.SendLog(3, "login sence loadOk!");
		LevelLoader levelLoader = Singleton<LevelLoader>.Instance;
    if (firstLevel != string.Empty) {
			while (!levelLoader.IsFinishAsyncLoading) {
				yield return null;
			}

			if (Global.LOG) {
				Debug.Log(string.Format("Active first level, cur time: {0}", Time.realtimeSinceStartup));
			}
      levelLoader.ActiveLevel();
    }
    
    OnGameInit();

		ConfigManager.Instance.LoadConversationConfigAsync();
		TaskManager.Instance.LoadTemplateAsync();
		PassiveSkillManager.Instance.LoadTemplateAsync();
		BuffManager.Instance.LoadTemplateAsync();
		SceneBuffManager.Instance.LoadTemplateAsync();
		SceneSkillManager.Instance.LoadTemplateAsync();

    // After the delay, prefabs are requested at low priority with no callback, so they affect no
    // counter. This is skipped once login has reached GameStart.
    yield return new WaitForSeconds(preloadOnGameInitWaitTime);
    
		if (Singleton<LoginManager>.Instance.State < LoginState.GameStart) {
      var prefabCount = gameStartAsyncPreloadPrefabList.Count;

      for (var i = 0; i < prefabCount; ++i) {
        resourceMgr.LoadPrefabAsync<Transform>(gameStartAsyncPreloadPrefabList[i].name, ResourcePriority.Low, false);
      }
    }

    yield return new WaitForEndOfFrame();

    // Runs last, so the first game-start batch begins only after init and the delay.
    LoadGameStarPrefabs();
	}

	private void LoadFirstLevel() {
		if (firstLevel != string.Empty) {
			if (Global.LOG) {
				Debug.Log(string.Format("Start load first level, cur time: {0}", Time.realtimeSinceStartup));
			}
			Singleton<LevelLoader>.Instance.LoadLevelAsync(firstLevel, false, true);
		}
	}

	private IEnumerator GameStartAsync() {
    StartCoroutine (IELoadGameStarPrefabs());
		
		// OnGameInit must have set _isGameInit, and every game-start prefab must have reported
		// through CreateGameStartPreloadInstance.
		while (!_isGameInit || _asyncGameStarLoadCount > 0) {
			yield return null;
		}

		_gameStartPreloaded = true;
    HttpLogMgr.SendLog(1, "预加载资源结束!");
    LoginManager loginMgr = Singleton<LoginManager>.Instance;
		Singleton<GameManager>.Instance.OnGameStart(!loginMgr.IsRapidLogin);

		if (loginMgr.IsAutoStartGame) {
			StartFirstLevel();
		}
	}

	/// <summary>
	/// Linear search by prefab name. A miss returns a pair with empty tag and name, which callers
	/// treat as nothing to instantiate.
	/// </summary>
	private TagNamePair GetPreloadConfigByName(string name) {
		int count = firstLoadPrefabList.Count;
		for (int i = 0; i < count; ++i) {
			TagNamePair pair = firstLoadPrefabList[i];
			if (pair.name == name) {
				return pair;
			}
		}

		if (Global.DEBUG) {
			Debug.LogWarning("Failed to find preload config for " + name);
		}

		TagNamePair emptyPair = new TagNamePair();
		emptyPair.tag = string.Empty;
		emptyPair.name = string.Empty;

		return emptyPair;
	}

	private TagNamePair GetGameStartPreloadListByName(string name) {
		List<TagNamePair> GameStartPreloadList = Singleton<GameManager>.Instance.GameStartPreloadList;
		int count = GameStartPreloadList.Count;
		for (int i = 0; i < count; ++i) {
			TagNamePair pair = GameStartPreloadList[i];
			if (pair.name == name) {
				return pair;
			}
		}

		if (Global.DEBUG) {
			Debug.LogWarning("Failed to find preload config for " + name);
		}

		TagNamePair emptyPair = new TagNamePair();
		emptyPair.tag = string.Empty;
		emptyPair.name = string.Empty;

		return emptyPair;
	}

  /// <summary>
  /// The counter is decremented before the lookup, so a prefab with no matching entry still counts
  /// as done and cannot stall GameStartAsync.
  /// </summary>
  private void CreateGameStartPreloadInstance(Object prefab, System.Object param = null) {
     _asyncGameStarLoadCount--;

      string name = prefab.name;
      TagNamePair config = GetGameStartPreloadListByName(name);
      if (string.IsNullOrEmpty(config.name)) {
          return;
      }
      CreateInistance(config);
  }

	/// <summary>
	/// Decrements first, for the same reason as the game-start callback, so GameInitAsync cannot
	/// wait forever on an unmatched prefab.
	/// </summary>
	private void CreateInstance(Object prefab, System.Object param = null) {
    _asyncLoadCount--;

    string name = prefab.name;
		TagNamePair config = GetPreloadConfigByName(name);
		if (config.name == string.Empty) {
			return;
		}

    CreateInistance(config);
	}

	private void CreatePlayerPreloadAsync() {
    ConfigManager configManager = Singleton<ConfigManager>.Instance;
    configManager.LoadRandomNameConfigAsync();
  }

  private void LoginPreloadAsync() {
  }

  /// <summary>
  /// Synchronous counterpart of the opening steps of GameInitAsync, called only from Awake.
  /// </summary>
  private void GameLoadedPreload() {
		ConfigManager configManager = Singleton<ConfigManager>.Instance;
		configManager.Preload();

		int count = firstLoadPrefabList.Count;
		for (int i = 0; i < count; ++i) {
			CreateInistance(firstLoadPrefabList[i]);
		}
	}

  private void CreatePlayerPreload() {
    ConfigManager configManager = Singleton<ConfigManager>.Instance;
    configManager.LoadRandomNameConfig();
  }

  private void LoginPreload() {
  }

  private void GameInitPreload() {
		ConfigManager configManager = Singleton<ConfigManager>.Instance;
		configManager.Load();
  }

  /// <summary>
  /// Instantiates every game-start prefab and loads all templates synchronously, including the
  /// scene buff and scene skill templates that the async path loads asynchronously.
  /// </summary>
  private void GameStartPreload() {
		List<TagNamePair> GameStartPreloadList = Singleton<GameManager>.Instance.GameStartPreloadList;
		int count = GameStartPreloadList.Count;
		for (int i = 0; i < count; ++i) {
			CreateInistance(GameStartPreloadList[i]);
		}

		ConfigManager.Instance.LoadConversationConfig();
		TaskManager.Instance.LoadTemplate();
		PassiveSkillManager.Instance.LoadTemplate();
		BuffManager.Instance.LoadTemplate();
		SceneBuffManager.Instance.LoadTemplate();
		SceneSkillManager.Instance.LoadTemplate();
  }

  /// <summary>
  /// Until the mission manager reports the first level complete, starts the first level of the
  /// first scene at Normal difficulty. After that it starts the main level instead. A failed start
  /// is only logged in debug builds.
  /// </summary>
  private void StartFirstLevel() {
		GameManager gameMgr = Singleton<GameManager>.Instance;
		MissionMgr missionMgr = gameMgr.Mission;

		if (!missionMgr.IsCompleteFirstLevel()) {
			HttpLogMgr.SendLog (1, "开始加载第一个战斗场景!");
		    ConfigManager configMgr = ConfigManager.Instance;
		    int firstLevelId = configMgr.Scene.GetFirstScene().GetFirstLevel().Id;
		    missionMgr.PrepareLevel(firstLevelId, LevelDifficulty.Normal);
		    StartLevelResult ret = missionMgr.StartLevel();

		    if (ret != StartLevelResult.Success) {
		    	if (Global.DEBUG) {
		        Debug.LogWarning(string.Format("Start level {0} failed {1}!", firstLevelId, ret));
		    	}
		    }
		} else {
            HttpLogMgr.SendLog (1, "开始加载主场景!");
			LevelManager levelMgr = Singleton<LevelManager>.Instance;
			levelMgr.StartLevel(levelMgr.MainLevel, false);
		}
  }

	/// <summary>
	/// Resets game state without the reconnect flag and returns to the scene named by loginLevel.
	/// </summary>
	private void Logout() {
		GameManager gameMgr = Singleton<GameManager>.Instance;
		gameMgr.OnGameLogout(false);
		Singleton<LevelManager>.Instance.StartLevel(loginLevel, false);
	}

	/// <summary>
	/// Only the name is used; the pair's tag plays no part in instantiation.
	/// </summary>
	private static void CreateInistance(TagNamePair preafabConfig) {
    string prefix = preafabConfig.name;
		Singleton<ResourceManager>.Instance.CreateInstance<Transform>(prefix);
  }
}
