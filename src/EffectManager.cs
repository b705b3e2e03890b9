/*
 * A singleton spawns and despawns effect prefabs through ResourceManager, by default in a pool it
 * registers in Awake, and drives a time-scale slow-down tied to the level's finish. It subscribes
 * to LevelManager events in Awake and unsubscribes in OnDestroy. If the level starts finishing
 * during an exclusive slow-down, the finish is paused; when Update sees the slow-down end, it
 * resumes a paused finish and raises SpecialEffectFinishEvent. Unloading a level stops coroutines
 * and cancels the slow-down, and loading one re-reads Camera.main.
 */
using UnityEngine;

public class EffectManager : Singleton<EffectManager>
{
    public event Callback  SpecialEffectFinishEvent;

    private const string EFFECT_POOL = "DefaultEffects";
    
    public Material pureColorMaterial;
    public Material frozeMaterial;


    private Camera _mainCamera;
    public Camera MainCamera { get { return _mainCamera; } }

    


    /// <summary>
    /// True only for a slow-down started with exclusively set; while true, further SlowTime calls
    /// are dropped and a level finish is held.
    /// </summary>
    private bool            _isSlowTime = false;
    public bool IsSpecialEffect { get { return _isSlowTime; } }

    //技能被挡的特效
    public string defendOnHurtEffect = string.Empty;
    public string DefendOnHurtEffect { get { return defendOnHurtEffect; } }

    //全屏特效的最大范围
    public float maxFullScreenEffectRange = 8;
    public float MaxFullScreenEffectRange { get { return maxFullScreenEffectRange; } }
    
    private TimeScaleEffect _timeScaleEffect = new TimeScaleEffect();

   

    public Material GetFrozeMaterial()
    {
        return frozeMaterial;
    }

    protected override void Awake()
    {
        base.Awake();

        LevelManager lvlMgr = Singleton<LevelManager>.Instance;
        lvlMgr.LevelFinishingEvent += OnLevelStartFinish;
        lvlMgr.LevelStartLoadingEvent += OnLevelUnload;
        lvlMgr.LevelLoadedEvent += OnLevelLoaded;

        ResourceManager resMgr = Singleton<ResourceManager>.Instance;
        // Registered once here; every overload without a pool name spawns into, despawns from and
        // queries this pool.
        resMgr.RegistSpawnPool(EFFECT_POOL);
    }

    protected override void OnDestroy()
    {
        LevelManager lvlMgr = Singleton<LevelManager>.Instance;
        if (lvlMgr != null)
        {
            lvlMgr.LevelFinishingEvent -= OnLevelStartFinish;
            lvlMgr.LevelStartLoadingEvent -= OnLevelUnload;
            lvlMgr.LevelLoadedEvent -= OnLevelLoaded;
        }
        

        base.OnDestroy();
    }

    private void OnLevelStartFinish(bool isWin)
    {
        // Only an exclusive slow-down holds the finish; OnSpecialEffectFinish resumes it when the
        // slow-down ends.
        if (IsSpecialEffect)
        {
            Singleton<LevelManager>.Instance.LevelFinishPause();
        }
    }

    private void OnLevelUnload(string levelName)
    {
        StopAllCoroutines();
        RestoreSlowTime();
    }

    void OnLevelLoaded()
    {
        _mainCamera = Camera.main;
    }

    public Transform PlayEffect(string pool, string prefabName, Vector3 position, Quaternion rotation, Transform parent = null)
    {
        return Singleton<ResourceManager>.Instance.Spawn(pool, prefabName, position, rotation, parent);
    }

    public Transform PlayEffect(string prefabName, Vector3 position, Quaternion rotation, Transform parent = null)
    {
        return Singleton<ResourceManager>.Instance.Spawn(EFFECT_POOL, prefabName, position, rotation, parent);
    }

    /// <summary>
    /// With keepScale the instance is spawned already parented to the HUD root at the root's
    /// position. Otherwise it is spawned unparented at the origin and then attached under the HUD
    /// root with NGUITools.AttachChild.
    /// </summary>
    public Transform PlayUIEffect(string prefabName, bool keepScale = false)
    {
        Transform instance = null;

        if (keepScale)
        {
            var parentTransform = HUDRoot.go.transform;
            instance = Singleton<ResourceManager>.Instance.Spawn(EFFECT_POOL, prefabName, parentTransform.position, Quaternion.identity, parentTransform);
        }
        else
        {
            instance = Singleton<ResourceManager>.Instance.Spawn(EFFECT_POOL, prefabName, Vector3.zero, Quaternion.identity, null);

            if (instance != null)
            {
                NGUITools.AttachChild(HUDRoot.go, instance.gameObject);
            }
        }

        return instance;
    }


    public void StopEffect(string prefabName)
    {
        Singleton<ResourceManager>.Instance.DespawnAll(EFFECT_POOL, prefabName);
    }

    public void StopEffect(Transform instance)
    {
        Singleton<ResourceManager>.Instance.Despawn(EFFECT_POOL, instance);
    }

    public bool IsEffectSpawned(Transform instance)
    {
        ResourceManager resMgr = Singleton<ResourceManager>.Instance;
        if (resMgr == null)
        {
            return false;
        }

        return resMgr.IsSpawned(EFFECT_POOL, instance);
    }

    void Update()
    {
        if (_timeScaleEffect.IsEnabled)
        {
            // A false return from _timeScaleEffect.Update ends the slow-down. The flag is cleared
            // first so that OnSpecialEffectFinish's IsSpecialEffect check lets it proceed.
            if (!_timeScaleEffect.Update())
            {
                _isSlowTime = false;
                OnSpecialEffectFinish();
            }
        }
    }

    public void SlowTime(float timeScale, float lerpTime, float dealy, bool enterLerp = true, bool exitLerp = true, bool exclusively = false)
    {
        if (_isSlowTime)
        {
            return;
        }

        // A non-exclusive slow-down leaves the flag false, so a later call restarts
        // _timeScaleEffect with its new values.
        _isSlowTime = exclusively;

        _timeScaleEffect.Start(timeScale, lerpTime, dealy, enterLerp, exitLerp);
    }

    void RestoreSlowTime()
    {
        if (!_timeScaleEffect.IsEnabled)
        {
            return;
        }

        // Stopping this way raises no SpecialEffectFinishEvent and resumes no paused finish; only
        // the Update path does both.
        _isSlowTime = false;

        _timeScaleEffect.Stop();
    }

    private void OnSpecialEffectFinish()
    {
        if (IsSpecialEffect)
        {
            return;
        }

        LevelManager lvlMgr = Singleton<LevelManager>.Instance;
        if (lvlMgr.IsLevelFinishPaused)
        {
            lvlMgr.LevelFinishResume();
        }

        if (SpecialEffectFinishEvent != null)
        {
            SpecialEffectFinishEvent();
        }
    }
}
