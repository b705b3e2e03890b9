/*
 * Loads buff templates keyed by integer id from the "BuffConfig" text asset, either synchronously
 * or as an async task registered with GameInitializer, and hands out buff instances by cloning a
 * template or reusing a released one. Templates are deserialized with type names embedded, so each
 * entry comes back as its concrete Buff subclass, and then Encrypt is called on each of them.
 * Released instances sit in a cache that is emptied whenever a level starts loading. LoadTemplate,
 * or the async task it waits on, must finish before GetTemplate or CreateInstance is used. A Unity
 * context-menu action builds a sample set of templates and writes it back in the same JSON format.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Newtonsoft.Json;
using UnityEngine;

public class BuffManager : Singleton<BuffManager>
{
    /// <summary>
    /// Template dictionary keyed by buff id; it stays null until a load finishes, and GetTemplate
    /// reads it directly, so loading must come first.
    /// </summary>
    private Dictionary<int, Buff> _buffTemplateDict;

    //buff实体缓存
    private List<Buff> _cachedBuffList = new List<Buff>();

    private int _curBuffId;
    /// <summary>
    /// Id of the pending async load, or zero when none is pending; LoadTemplate reads it to decide
    /// whether to wait.
    /// </summary>
    private int _asyncTaskId;

    public int CurBuffId
    {
        get { return _curBuffId; }
        set { _curBuffId = value; }
    }

    protected override void Awake()
    {
        base.Awake();

        // Each level start empties the instance cache, so pooled buffs are not carried from one
        // level into the next.
        LevelManager.Instance.LevelStartLoadingEvent += OnLevelUnload;
    }

    protected override void OnDestroy()
    {
        // The level manager instance is checked for null before unsubscribing.
        LevelManager levelMgr = LevelManager.Instance;
        if (levelMgr != null) {
            levelMgr.LevelStartLoadingEvent -= OnLevelUnload;
        }

        base.OnDestroy();
    }

    void OnLevelUnload(string newLevel)
    {
        // Drops the cached instances without touching the templates, so CreateInstance clones
        // fresh ones until buffs are released again.
        _cachedBuffList.Clear();
    }

    public int AsyncTaskId
    {
        get { return _asyncTaskId; }
        // The write goes through Interlocked.Exchange so that setting the id from the load
        // callback is atomic.
        set { Interlocked.Exchange(ref _asyncTaskId, value); }
    }

    // 异步加载配置数据
    public void LoadTemplateAsync()
    {
        float startT = Time.realtimeSinceStartup;
        string json = ResourceManager.Instance.LoadTextAsset("BuffConfig");
        if (Global.LOG) Debug.Log(string.Format("Finish load buff text, elapsed: {0}, start async load!"
            , Time.realtimeSinceStartup-startT));

        // Only the JSON parsing is handed to the async task; the text is read here on the calling
        // thread. The returned id marks the load as pending until the callback sets it back to
        // zero.
        AsyncTaskId = GameInitializer.Instance.AddAsyncTask(LoadTemplateCallback, json);
    }

    private void LoadTemplateCallback(object threadContext)
    {
        string json = threadContext as string;
        LoadTemplateFromJson(json);

        // Zero tells LoadTemplate that nothing is pending any more.
        AsyncTaskId = 0;    // 复位任务ID
    }

    private void LoadTemplateFromJson(string json)
    {
        // TypeNameHandling.Objects restores each value as the subclass named in the JSON;
        // MissingMemberHandling.Error makes any JSON field the class lacks throw instead of being
        // skipped.
        JsonSerializerSettings setting = new JsonSerializerSettings()
        {
            TypeNameHandling = TypeNameHandling.Objects,
            MissingMemberHandling = MissingMemberHandling.Error
        };

        _buffTemplateDict = JsonConvert.DeserializeObject<Dictionary<int, Buff>>(json, setting);
        // A null result, as from a JSON literal null, is replaced by an empty dictionary, so later
        // lookups only log a warning and do not throw.
        if (_buffTemplateDict == null)
        {
            if (Global.DEBUG) Debug.LogWarning("Failed to load buff template!");
            _buffTemplateDict = new Dictionary<int, Buff>();
        }

        // Every template has Encrypt called on it once, right after loading.
        foreach (var pair in _buffTemplateDict)
        {
            Buff buff = pair.Value;
            buff.Encrypt();
        }
    }

    public void LoadTemplate()
    {
        // The id is copied to a local, so the zero check and the wait both use the same value even
        // if the callback resets the field in between.
        int asyncTaskId = AsyncTaskId;
        // While an async load is pending, this waits for it and returns, relying on the callback
        // to fill the dictionary; the synchronous path below is skipped.
        if (asyncTaskId != 0)
        {
            // 等异步加载完成
            GameInitializer.Instance.WaitForAsyncTask(asyncTaskId);
            return;
        }

        // A loaded dictionary is kept, so repeated calls do not reload.
        if (_buffTemplateDict != null) return;

        float s = Time.realtimeSinceStartup;
        string json = ResourceManager.Instance.LoadTextAsset("BuffConfig");
        LoadTemplateFromJson(json);

        if (Global.LOG) Debug.Log(string.Format("Finish load buff config, elapsed: {0}",
            Time.realtimeSinceStartup - s));
    }

    public Buff GetTemplate(int id)
    {
        Buff buff = null;
        // On a miss TryGetValue leaves buff null, so callers get null for an unknown id and a
        // warning in debug builds.
        if (!_buffTemplateDict.TryGetValue(id, out buff))
        {
            if (Global.DEBUG) Debug.LogWarning(string.Format("Invlalid buff {0}!", id));
        }

        return buff;
    }

    /// <summary>
    ///  buff 是否是Debuff
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool IsNegativeBuff(int id)
    {
        Buff buff = GetTemplate(id);
        if (null == buff)
            return false;
        // Tests bit 0x2 of the template's Flag: Flag 3 gives 3 & 2 = 2, which is true; Flag 1
        // gives 0, which is false. Unknown ids return false.
        return (buff.Flag & 0x2) != 0;
    }



    /// <summary>
    /// Reuses the first cached instance with the same runtime type as the template and removes it
    /// from the cache. If its id differs, the template copies its settings into it through
    /// DeepClone(Buff); if the id already matches, it is returned as it is. With no match a new
    /// clone is made.
    /// </summary>
    public Buff CreateInstance(int id)
    {
        Buff buff = GetTemplate(id);
        if (buff == null) return null;

        Type type = buff.GetType();
        // The count is read only once; this holds because the loop returns right after RemoveAt.
        for (int i = 0, count = _cachedBuffList.Count; i < count; i++)
        {
            Buff cachedBuff = _cachedBuffList[i];
            if (cachedBuff.GetType() == type)
            {
                if (cachedBuff.Id != id)
                {
                    buff.DeepClone(cachedBuff);
                }

                _cachedBuffList.RemoveAt(i);
                return cachedBuff;
            }
        }

        // No cached instance of this type exists, so a new clone of the template is returned.
        return buff.DeepClone();
    }

    public void ReleaseInstance(Buff buff)
    {
        // The caller gives the instance back; a later CreateInstance of any id with the same
        // runtime type can hand it out again.
        _cachedBuffList.Add(buff);
    }

    /// <summary>
    /// Builds sample templates with ids 1 to 25 and saves them as indented JSON with type names,
    /// the format LoadTemplateFromJson reads.
    /// </summary>
    [ContextMenu("Save buff config")]
    private void SaveTemplateConfig()
    {
        // dict.Add throws on a duplicate key, so every id below must be unique.
        Dictionary<int, Buff> dict = new Dictionary<int, Buff>();

        //
        // 加入 Buff 配置数据
        //
        Buff buff;

        {
            // One array is passed to three buffs; the serializer writes each of them out
            // separately, so after loading they no longer share it.
            float[] percentValue = { 0.04f, 0.05f, 0.06f };

            buff = new BasisManaHurtRecoverBuff(1, null, 102, 1, 0, percentValue);
            dict.Add(buff.Id, buff);

            buff = new BasisManaHitRecoverBuff(2, null, 102, 1, 0, percentValue);
            dict.Add(buff.Id, buff);

            buff = new BasisManaRecoverBuff(3, null, 102, 1, 0, percentValue, true, 2.0f, 1.0f);
            dict.Add(buff.Id, buff);
        }

        {
            float[] duration = { 4.0f, 5.0f, 6.0f };

            buff = new HoldBuff(4, duration, 102, 1, 0);
            dict.Add(buff.Id, buff);

            buff = new FreezeBuff(5, duration, 102, 1, 0);
            dict.Add(buff.Id, buff);

            buff = new StunBuff(6, duration, 102, 1, 0);
            dict.Add(buff.Id, buff);
        }

        {
            float[] duration = { 4.0f, 5.0f, 6.0f };
            HpBuff.Values[] values = {
                new HpBuff.Values(4.0f, 0.0f),
                new HpBuff.Values(5.0f, 0.0f),
                new HpBuff.Values(6.0f, 0.0f)
            };

            buff = new HpBuff(7, null, 102, 1, 0, values, ValueChangeType.Absolute, 1.0f);
            dict.Add(buff.Id, buff);

            HpBuff.Values[] value2 = {
                new HpBuff.Values(0.4f, 0.0f),
                new HpBuff.Values(0.5f, 0.0f),
                new HpBuff.Values(0.6f, 0.0f)
            };

            buff = new HpBuff(8, null, 102, 1, 0, value2, ValueChangeType.Relative, 1.0f);
            dict.Add(buff.Id, buff);
        }

        {
            float[] duration = { 4.0f, 5.0f, 6.0f };
            float[] percentValue = { 0.04f, 0.05f, 0.06f };

            buff = new AttributeChangeBuff(9, null, 102, 1, 0, duration, AttributeChangeBuff.AttributeType.Atk);
            dict.Add(buff.Id, buff);

            buff = new AttributeChangeBuff(10, null, 102, 1, 0, percentValue, AttributeChangeBuff.AttributeType.AtkPct);
            dict.Add(buff.Id, buff);

            buff = new AttributeChangeBuff(11, null, 102, 1, 0, duration, AttributeChangeBuff.AttributeType.Def);
            dict.Add(buff.Id, buff);

            buff = new AttributeChangeBuff(12, null, 102, 1, 0, percentValue, AttributeChangeBuff.AttributeType.DefPct);
            dict.Add(buff.Id, buff);
        }

        {
            float[] percentValue = {.04f, 0.05f, 0.06f};
            buff = new StaRecoverSpeedBuff(13, null, 102, 1, 0, percentValue);
            dict.Add(buff.Id, buff);
        }

        {
            float[] value = {4.0f, 5.0f, 6.0f};
            buff = new ManaRecoverSpeedBuff(14, null, 102, 1, 0, value);
            dict.Add(buff.Id, buff);
        }

        {
            BuffValue[] value2 = {
                new BuffValue(0.3f, 0.3f, 20),
                new BuffValue(0.3f, 0.3f, 21),
                new BuffValue(0.3f, 0.3f, 22),
            };

            buff = new MpCostRatioBuff(15, null, 102, 1, 0, value2);
            dict.Add(buff.Id, buff);
        }

        {
            float[] percentValue = { .04f, 0.05f, 0.06f };
            buff = new StaCostRatioBuff(16, null, 102, 1, 0, percentValue);
            dict.Add(buff.Id, buff);
        }

        {
            float[] percentValue = { .04f, 0.05f, 0.06f };
            buff = new TenacityBuff(17, null, 102, 1, 0, percentValue);
            dict.Add(buff.Id, buff);
        }

        {
            float[] value = { .04f, 0.05f, 0.06f };
            buff = new SlowDownBuff(18, null, 102, 1, 0, value);
            dict.Add(buff.Id, buff);
        }

        {
            BuffValue[] values = {
                new BuffValue(0.3f, 0.3f, 20),
                new BuffValue(0.3f, 0.3f, 21),
                new BuffValue(0.3f, 0.3f, 22),
            };

            buff = new FinalDamagePctBuff(19, null, 102, 1, 0, values);
            dict.Add(buff.Id, buff);
        }

        {
            BuffValue[] values = {
                new BuffValue(0.3f, 0.3f, 20),
                new BuffValue(0.3f, 0.3f, 21),
                new BuffValue(0.3f, 0.3f, 22),
            };

            buff = new CritDamagePctBuff(20, null, 102, 1, 0, values);
            dict.Add(buff.Id, buff);
        }

        {
            BuffValue[] value = {
                new BuffValue(0.3f, 0.3f, 20),
                new BuffValue(0.3f, 0.3f, 21),
                new BuffValue(0.3f, 0.3f, 22),
            };

            buff = new HpRecoverEnhancementBuff(21, null, 102, 1, 0, value);
            dict.Add(buff.Id, buff);
        }

        {
            BuffValue[] values = {
                new BuffValue(0.3f, 0.3f, 20),
                new BuffValue(0.3f, 0.3f, 21),
                new BuffValue(0.3f, 0.3f, 22),
            };

            buff = new FinalMitigationPctBuff(22, null, 102, 1, 0, values);
            dict.Add(buff.Id, buff);
        }

        {
            BuffValue[] value = {
                new BuffValue(0.3f, 0.3f, 20),
                new BuffValue(0.3f, 0.3f, 21),
                new BuffValue(0.3f, 0.3f, 22),
            };

            buff = new AttributeChangeBuffEx(23, null, 102, 1, 0, value, AttributeChangeBuffEx.Type.Atk, ValueChangeType.Absolute);
            dict.Add(buff.Id, buff);
        }

        {
            BuffValue[] values = {
                new BuffValue(0.3f, 0.3f, 20),
                new BuffValue(0.3f, 0.3f, 21),
                new BuffValue(0.3f, 0.3f, 22),
            };

            // Starts from zero and ORs in two flags, so the value holds both Hit and DOT.
            HitRecoverHpBuff.Type type = 0;
            type = type | HitRecoverHpBuff.Type.Hit;
            type = type | HitRecoverHpBuff.Type.DOT;

            buff = new HitRecoverHpBuff(24, null, 102, 1, 0, values, type);
            dict.Add(buff.Id, buff);
        }

        {
            DOTBuff.Values[] values = {
                new DOTBuff.Values{abs = 100, relative = 0.1f, max = 400,},
                new DOTBuff.Values{abs = 200, relative = 0.2f, max = 500,},
                new DOTBuff.Values{abs = 300, relative = 0.3f, max = 600,},
            };

            buff = new DOTBuff(25, null, 102, 1, 0, values, ValueChangeType.Absolute, 1.0f);
            dict.Add(buff.Id, buff);
        }

        // Type names are written for every object so that loading can rebuild each concrete Buff
        // subclass.
        JsonSerializerSettings setting = new JsonSerializerSettings() {
            TypeNameHandling = TypeNameHandling.Objects
        };

        // Indented formatting only affects how the file reads; loading parses it the same way.
        string json = JsonConvert.SerializeObject(dict, Formatting.Indented, setting);
        ResourceManager.SaveTextFile("BuffConfig", json);
    }
}
