using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns and despawns actor prefabs (characters, pets, title badges, effects) through a spawn
/// pool of ResourceManager, and preloads an actor's prefabs.
/// </summary>
public class ActorResourceManager : Singleton<ActorResourceManager>
{
    public const string ACTOR_POOL = "Actor";

    private bool _isIgnoreTimeScale;

    /// <summary>
    /// Set around a spawn whose effect plays at full speed while the game is slowed.
    /// </summary>
    public bool IsIgnoreTimeScale
    {
        get { return _isIgnoreTimeScale; }
        set { _isIgnoreTimeScale = value; }
    }

    protected override void Awake()
    {
        base.Awake();
        Singleton<ResourceManager>.Instance.RegistSpawnPool(ACTOR_POOL);
    }

    public Transform Spawn(string prefabName, Vector3 position, Quaternion rotation, Transform parent, bool isActive)
    {
        Transform actor = Singleton<ResourceManager>.Instance.Spawn(ACTOR_POOL, prefabName, position, rotation, parent);
        if (actor != null)
        {
            actor.gameObject.SetActive(isActive);
        }
        return actor;
    }

    public Transform Spawn(string prefabName, Vector3 position, Quaternion rotation, Transform parent = null)
    {
        return Spawn(prefabName, position, rotation, parent, true);
    }

    public Transform Spawn(string prefabName, Vector3 position, bool isActive)
    {
        return Spawn(prefabName, position, Quaternion.identity, null, isActive);
    }

    public Transform SpawnEx(string prefabName, Vector3 position)
    {
        return Spawn(prefabName, position, Quaternion.identity, null, true);
    }

    public void Despawn(Transform actor)
    {
        Singleton<ResourceManager>.Instance.Despawn(ACTOR_POOL, actor);
    }

    /// <summary>
    /// Despawns after the given number of seconds (unscaled); 0 despawns now.
    /// </summary>
    public void DespawnEx(Transform actor, float delay = 0)
    {
        if (delay <= 0)
        {
            Despawn(actor);
            return;
        }
        Singleton<TimerEventMgr>.Instance.Add(delay, obj => Despawn((Transform)obj), actor, TimeType.Unscaled);
    }

    /// <summary>
    /// Warms the pool with count instances of the prefab, spawned and put back at once.
    /// </summary>
    public void PreSpawn(string prefabName, int count, bool isActive, bool isDespawn)
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < count; ++i)
        {
            list.Add(Spawn(prefabName, Vector3.zero, isActive));
        }
        for (int i = 0; isDespawn && i < list.Count; ++i)
        {
            if (list[i] != null)
            {
                Despawn(list[i]);
            }
        }
    }

    public void PreLoadActor(string actorName)
    {
        new PreloadPrefabRequest(actorName).PreSpawnSync();
    }

    /// <summary>
    /// Preloads the prefabs of a character at a stage.
    /// </summary>
    public void AddPreLoadTask(int charId, int stageLevel)
    {
        CharacterResourceConfig.CharacterResource resource = CharacterResourceConfig.GetResourceConfigByCharacterId(charId, stageLevel);
        if (resource != null && !string.IsNullOrEmpty(resource.prefab))
        {
            PreLoadActor(resource.prefab);
        }
    }
}
