/*
 * Two components spawn a named effect prefab at their own transform's position and rotation. Each
 * relays the spawned instance's DespawnTrigger.DisableEvent to the onDespawn delegate list and to
 * a one-shot callback. OneTimeEffect keeps at most one play in flight: it ignores a request while
 * its instance is still spawned or a delayed spawn is pending, and disabling the component stops
 * both. PlayEffect spawns again on every call, unhooking the previous instance's trigger first,
 * and stops on disable only when autoDespawn is set. Either component starts itself in OnEnable
 * when autoSpawn is true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OneTimeEffect : MonoBehaviour
{
    public List<EventDelegate> onDespawn;

    public string Effect
    {
        get { return effect; }
        private set { effect = value; }
    }

    public string effect;
    public bool autoSpawn;
    public float spawnDelay;
    public bool isFollowParent;

    public float SpawnDelay
    {
        get { return spawnDelay; }
        set { spawnDelay = value; }
    }

    /// <summary>
    /// True only while an instance handle exists and the manager still reports it spawned in the
    /// effect pool. An instance the pool despawned on its own therefore reads as not spawned, even
    /// though _effectInstance still points at it.
    /// </summary>
    public bool IsSpawned
    {
        get
        {
            EffectManager effectMgr = Singleton<EffectManager>.Instance;
            return _effectInstance != null && effectMgr != null && effectMgr.IsEffectSpawned(_effectInstance);
        }
    }

    public Transform CachedTransform { get { return _cachedTransform; } }

    private Transform _cachedTransform;

    private Transform _effectInstance;
    private Callback _onDespawnCallBack = null;

    void Awake()
    {
        // Cached in Awake because PlayImpl reads its position and rotation on every spawn; Awake
        // runs before OnEnable, so autoSpawn can rely on it.
        _cachedTransform = transform;
    }

    void OnEnable()
    {
        if (autoSpawn)
        {
            PlayEffect();
        }
    }

    void OnDisable()
    {
        // Stops the live instance and cancels any pending delayed spawn, so a later enable with
        // autoSpawn starts from a clean state.
        StopEffect();
    }

    public void PlayEffect()
    {
        // Both flags are needed because _effectInstance is still null during a delay; without
        // _isSpawning, a second call would queue a second timer.
        if (IsSpawned || _isSpawning)
        {
            if (Global.LOG)
            {
                Debug.Log(string.Format("Effect {0} is playing, ignore this request.", effect));
            }

            return;
        }

        _isSpawning = true;

        // A delay of zero spawns at once. Any other value schedules PlayImpl on a
        // TimeType.Unscaled timer, and the handle is kept so StopEffect can cancel it.
        if (spawnDelay == 0)
        {
            PlayImpl();
        }
        else
        {
            _playTimer = TimerEventMgr.Instance.Add(spawnDelay, PlayImpl, TimeType.Unscaled);
        }
    }

    /// <summary>
    /// 将effect 替换为传入的特效后播放
    /// </summary>
    public void PlayEffectEx(string effect)
    {
        if (IsSpawned || _isSpawning)
        {
            if (Global.LOG)
            {
                Debug.Log(string.Format("Effect {0} is playing, ignore this request.", effect));
            }

            return;
        }

        _isSpawning = true;
        // The name is replaced before spawning, so later plays and ForcePlayEffect use it too; a
        // rejected request returns earlier and leaves the name unchanged.
        Effect = effect;
        if (spawnDelay == 0)
        {
            PlayImpl();
        }
        else
        {
            _playTimer = TimerEventMgr.Instance.Add(spawnDelay, PlayImpl, TimeType.Unscaled);
        }
    }

    public void PlayEffectEx1(Callback onDespawn = null)
    {
        // The callback is stored even if PlayEffect then ignores the request, so it fires on the
        // next despawn of whatever instance is current.
        _onDespawnCallBack = onDespawn;
        PlayEffect();
    }

    /// <summary>
    /// A live instance is stopped and replayed one frame later by a coroutine. On an inactive
    /// GameObject that path does nothing. When nothing is spawned, the call falls through to
    /// PlayEffect, which still refuses if a delayed spawn is pending.
    /// </summary>
    public void ForcePlayEffect()
    {
        if (IsSpawned)
        {
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(ForcePlayEffectCoroutine());
            }
        }
        else
        {
            PlayEffect();
        }
    }

    IEnumerator ForcePlayEffectCoroutine()
    {
        StopEffect();

        // StopEffect has cleared _effectInstance and _isSpawning, so the PlayEffect after this
        // yield passes its guard.
        yield return null;

        PlayEffect();
    }

    public void ForcePlayEffectEx(string effect)
    {
        Effect = effect;
        ForcePlayEffect();
    }

    void PlayImpl()
    {
        // With isFollowParent the instance is parented to this transform and moves with it;
        // otherwise it is spawned unparented at the current pose.
        var parent = isFollowParent ? _cachedTransform : null;

        _effectInstance = Singleton<EffectManager>.Instance.PlayEffect(effect, _cachedTransform.position, _cachedTransform.rotation, parent);
        if (_effectInstance != null)
        {
            // Only instances carrying a DespawnTrigger report their end; without one, neither
            // onDespawn nor the stored callback ever runs.
            _despawnTrigger = _effectInstance.GetComponent<DespawnTrigger>();
            if (_despawnTrigger != null)
            {
                _despawnTrigger.DisableEvent += (OnEffectDespawn);
            }
        }

        // Drops the timer handle whether PlayImpl ran directly or from the timer. _isSpawning is
        // reset even when the spawn returned null, so a failed spawn does not block later
        // requests.
        if (_playTimer != null)
        {
            _playTimer.Cancel();
            _playTimer = null;
        }

        _isSpawning = false;
    }

    void OnEffectDespawn()
    {
        EventDelegate.Execute(onDespawn);
        // Unhooking keeps the pooled instance, when reused elsewhere, from calling back into this
        // component.
        if (_despawnTrigger != null)
        {
            _despawnTrigger.DisableEvent -= (OnEffectDespawn);
            _despawnTrigger = null;
        }

        if (_onDespawnCallBack != null)
        {
            // Cleared before the call, so a callback that calls PlayEffectEx1 again installs its
            // new callback instead of having it wiped afterwards.
            Callback callBack = _onDespawnCallBack;
            _onDespawnCallBack = null;
            callBack();
        }
    }

    public void StopEffect()
    {
        if (IsSpawned)
        {
            EffectManager effectMgr = Singleton<EffectManager>.Instance;
            if (effectMgr != null)
            {
                effectMgr.StopEffect(_effectInstance);
            }
        }
        // Cleared even when the pool has already despawned the instance, so IsSpawned reads false
        // from here on.
        _effectInstance = null;

        if (_isSpawning)
        {
            if (_playTimer != null)
            {
                _playTimer.Cancel();
                _playTimer = null;
            }
            _isSpawning = false;
        }
    }

    private TimerEvent _playTimer;
    private bool _isSpawning = false;
    private DespawnTrigger _despawnTrigger = null;
} //END: class OneTimeEffect

/// <summary>
/// Plays its effect on each call without checking for an instance already running, and only the
/// newest instance's despawn is reported.
/// </summary>
public class PlayEffect : MonoBehaviour
{
    public bool isUIEffect = true;
    public bool isKeepScale = true;

    public string effect;

    public Vector3 effectScale;

    public string Effect
    {
        get { return effect; }
        set { effect = value; }
    }

    public bool isFollowParent;

    public bool autoSpawn;
    public bool autoDespawn;

    public List<EventDelegate> onDespawn;

    float delay = 0;

    private Callback _onDespawnCallBack = null;

    private Transform _cachedTransform;
    private DespawnTrigger _despawnTrigger = null;

    private Transform _effectInstance;

    void Awake()
    {
        _cachedTransform = transform;
    }

    void OnEnable()
    {
        if (autoSpawn)
        {
            Play();
        }
    }

    void OnDisable()
    {
        if (autoDespawn)
        {
            StopUIEffect();
        }
    }

    public void Play()
    {
        if (delay > 0)
        {
            TimerEventMgr.Instance.Add(delay, PlayIml, TimeType.Unscaled);
        }
        else
        {
            PlayIml();
        }
    }

    void PlayIml()
    {
        // Must run before _despawnTrigger is overwritten; otherwise the old instance keeps a
        // subscription that could no longer be removed.
        ReleaseDespawnTrigger();

        Transform parent = isFollowParent ? _cachedTransform : null;
        // isUIEffect chooses the spawner: EffectManager's effect pool, or
        // ActorResourceManager.Spawn with its last argument true.
        if (isUIEffect)
        {
            _effectInstance = Singleton<EffectManager>.Instance.PlayEffect(effect, _cachedTransform.position, _cachedTransform.rotation, parent);
        }
        else
        {
            _effectInstance = Singleton<ActorResourceManager>.Instance.Spawn(effect, _cachedTransform.position, _cachedTransform.rotation, parent, true);
        }

        if (_effectInstance != null)
        {
            _despawnTrigger = _effectInstance.GetComponent<DespawnTrigger>();
            if (_despawnTrigger != null)
            {
                _despawnTrigger.DisableEvent += (OnEffectDespawn);
            }
        }

        // A zero effectScale keeps the prefab's own scale; any other value overwrites localScale,
        // so (2,2,2) doubles a prefab of unit scale.
        if (_effectInstance != null && effectScale != Vector3.zero)
        {
            _effectInstance.transform.localScale = effectScale;
        }
    }

    public void PlayEx(string effect)
    {
        Effect = effect;
        Play();
    }

    public void PlayEx(Callback onDespawn = null)
    {
        // Each call replaces any callback still waiting from an earlier play.
        _onDespawnCallBack = onDespawn;
        Play();
    }

    public void PlayEx(string effect, Callback onDespawn = null)
    {
        Effect = effect;
        _onDespawnCallBack = onDespawn;
        Play();
    }

    public void PlayFollowed(string effect)
    {
        // isFollowParent stays set for every later play from this component.
        isFollowParent = true;
        Effect = effect;
        Play();
    }

    public void PlayUIEffect()
    {
        if (delay > 0)
        {
            TimerEventMgr.Instance.Add(delay, PlayUIEffectIml, TimeType.Unscaled);
        }
        else
        {
            PlayUIEffectIml();
        }
    }

    void PlayUIEffectIml()
    {
        ReleaseDespawnTrigger();

        // Spawned under the HUD root rather than at this transform, with isKeepScale passed as
        // keepScale; only the instance's DespawnTrigger is kept.
        var instane = Singleton<EffectManager>.Instance.PlayUIEffect(effect, isKeepScale);
        if (instane != null)
        {
            _despawnTrigger = instane.GetComponent<DespawnTrigger>();
            if (_despawnTrigger != null)
            {
                _despawnTrigger.DisableEvent += (OnEffectDespawn);
            }
        }
    }

    public void StopUIEffect()
    {
        if (_effectInstance == null)
        {
            return;
        }

        // UI effects are stopped by prefab name, which despawns every instance of that prefab in
        // the effect pool, not just this component's; other effects despawn this exact instance.
        if (isUIEffect)
        {
            Singleton<EffectManager>.Instance.StopEffect(effect);
        }
        else
        {
            Singleton<ActorResourceManager>.Instance.Despawn(_effectInstance);
        }

        _effectInstance = null;
    }

    /// <summary>
    /// Stops listening to the instance last played, so only the current instance's despawn counts.
    /// </summary>
    void ReleaseDespawnTrigger()
    {
        if (_despawnTrigger != null)
        {
            _despawnTrigger.DisableEvent -= (OnEffectDespawn);
            _despawnTrigger = null;
        }
    }

    void OnEffectDespawn()
    {
        EventDelegate.Execute(onDespawn);
        ReleaseDespawnTrigger();

        if (_onDespawnCallBack != null)
        {
            Callback callBack = _onDespawnCallBack;
            _onDespawnCallBack = null;
            callBack();
        }
    }
} //END: class PlayEffect
