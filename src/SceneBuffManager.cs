/*
 * Loads buff templates from the SceneBuffConfig JSON text into a dictionary keyed by buff id, and
 * hands out instances built from them. The templates are loaded either on an async task started
 * early or synchronously when first needed. An instance comes from a pool of released buffs
 * matched by concrete type, or else from DeepClone of the template. The pool is emptied whenever a
 * new level starts loading. LoadTemplate must have finished before GetTemplate or CreateInstance
 * is used, since the dictionary stays null until then.
 */
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using Newtonsoft.Json;

/// <summary>
/// buff的管理类，内部使用SceneBuff，只有程序自己用
/// </summary>
public class SceneBuffManager : Singleton<SceneBuffManager>
{
    private Dictionary<int, SceneBuff> _templateDict;   // 配置buffId和buff类的映射
    private int _curBuffId = 0;
    /// <summary>
    /// Nonzero while an async template load is pending. The callback sets it back to 0 once parsing
    /// is done.
    /// </summary>
    private int _asyncTaskId;

    private List<SceneBuff> _cachedList = new List<SceneBuff>();        // 缓存管理

    public int CurBuffId
    {
        get
        {
            return _curBuffId;
        }

        set
        {
            _curBuffId = value;
        }
    }

    protected override void Awake()
    {
        base.Awake();

        Singleton<LevelManager>.Instance.LevelStartLoadingEvent += OnLevelUnload;
    }

    protected override void OnDestroy()
    {
        var levelInstance = Singleton<LevelManager>.Instance;
        if (levelInstance != null)
        {
            levelInstance.LevelStartLoadingEvent -= OnLevelUnload;
        }
        
        base.OnDestroy();
    }

    private void OnLevelUnload(string newLevel)
    {
        _cachedList.Clear();
    }

    public int AsyncTaskId
    {
        get
        {
            return _asyncTaskId;
        }
        set
        {
            // Interlocked keeps the write atomic, because both the caller and the async task
            // callback write this value.
            Interlocked.Exchange(ref _asyncTaskId, value);
        }
    }

    public void LoadTemplateAsync()
    {
        float time = Time.realtimeSinceStartup;
        string text = Singleton<ResourceManager>.Instance.LoadTextAsset("SceneBuffConfig");
        if (Global.LOG)
        {
            Debug.Log(string.Format("Finish load buff text, elapsed: {0}, start async load!", Time.realtimeSinceStartup - time));
        }
        AsyncTaskId = Singleton<GameInitializer>.Instance.AddAsyncTask(LoadTemplateCallback, text);
    }

    void LoadTemplateCallback(object threadContext)
    {
        string json = threadContext as string;
        LoadTemplateFromJson(json);
        AsyncTaskId = 0;
    }

    private void LoadTemplateFromJson(string json)
    {
        // SceneBuff is abstract, so TypeNameHandling.Auto lets the type name stored with each JSON
        // entry choose which subclass is created.
        var setting = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.Auto
        };
        _templateDict = JsonConvert.DeserializeObject<Dictionary<int, SceneBuff>>(json, setting);

        // A null parse result falls back to an empty dictionary, so later lookups return null with
        // a warning.
        if (_templateDict == null)
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning("Failed to load buff template!");
            }
            _templateDict = new Dictionary<int, SceneBuff>();
        }

        foreach (var pair in _templateDict)
        {
            var template = pair.Value;
            template.Encrypt();
        }
    }

    public void LoadTemplate()
    {
        // If an async load is pending, this blocks until it completes instead of loading the text
        // a second time.
        var cachedTaskId = AsyncTaskId;
        if (cachedTaskId != 0)
        {
            Singleton<GameInitializer>.Instance.WaitForAsyncTask(cachedTaskId);
            return;
        }

        // Templates already loaded, so there is nothing to do.
        if (_templateDict != null)
            return;

        float time = Time.realtimeSinceStartup;
        string text = Singleton<ResourceManager>.Instance.LoadTextAsset("SceneBuffConfig");

        LoadTemplateFromJson(text);

        if (Global.LOG)
        {
            Debug.Log(string.Format("Finish load buff config, elapsed: {0}", Time.realtimeSinceStartup - time));
        }
    }

    //只获取配置，不生成实例
    public SceneBuff GetTemplate(int id)
    {
        // Returns null for an unknown id, after logging a warning in debug builds.
        SceneBuff buff = null;
        if (!_templateDict.TryGetValue(id, out buff))
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning(string.Format("Invlalid buff {0}!", id));
            }
        }
        return buff;
    }

    public bool IsNegativeBuff(int id)
    {
        SceneBuff buff = GetTemplate(id);
        if (buff == null)
            return false;
        return (buff.Flag & (int)BuffFlag.EffectNegative) != 0;
    }

    // 创建和cache的都不用tick
    public SceneBuff CreateInstance(int id)
    {
        SceneBuff template = GetTemplate(id);
        if (template == null)
            return null;

        System.Type t = template.GetType();

        // Pooled instances are matched by concrete type only. If the pooled object last held a
        // different id, it is refilled from this template; otherwise it is reused as it is. The
        // returned buff is disabled, so the caller must Enable it.
        int cnt = _cachedList.Count;
        for (int i = 0; i < cnt; ++i)
        {
            SceneBuff buff = _cachedList[i];
            if (buff.GetType() == t)
            {
                if (buff.Id != id)
                {
                    template.DeepClone(buff);
                }
                _cachedList.RemoveAt(i);
                return buff;
            }
        }

        // create
        return template.DeepClone();
    }

    /// <summary>
    /// Callers Disable the buff first. The pool holds it until CreateInstance hands it out again or
    /// the next level load clears the pool.
    /// </summary>
    public void ReleaseInstance(SceneBuff buff)
    {
        _cachedList.Add(buff);
    }

}
