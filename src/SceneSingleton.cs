/*
 * Scene singleton in which each closed generic T has its own static instance. It is set in Awake,
 * so the most recently awakened T wins, and cleared in OnDestroy.
 */
using UnityEngine;

public abstract class SceneSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;
    
    private static object _lock = new object();

    public static T Instance
    {
        get
        {
            lock (_lock)
            {
                // When nothing has registered, the scene is searched lazily, but only if a
                // LevelLoader exists and no async level load is running. Otherwise null is
                // returned.
                if (_instance == null)
                {
                    if (Singleton<LevelLoader>.Instance != null &&
                        !Singleton<LevelLoader>.Instance.IsAsyncLoadingLevel)
                    {
                        _instance = (T)FindObjectOfType(typeof(T));
                    }
                }
                return _instance;
            }
        }
    }

    protected virtual void Awake()
    {
        _instance = this as T;
    }

    protected virtual void OnDestroy()
    {
        _instance = null;
    }
}
