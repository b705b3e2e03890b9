/*
 * Loads scene-skill prototypes from the SceneSkillConfig text asset into a dictionary keyed by
 * skill id, and hands out deep clones of them. Loading runs either as a GameInitializer async task
 * (LoadTemplateAsync) or synchronously (LoadTemplate). The task id the two share tells
 * LoadTemplate to wait for a running task instead of parsing the text again. GetTemplate,
 * CreateInstance and GetPassiveSkillDesc all read the dictionary, so one of the loads must have
 * finished first. SaveTemplate builds a fixed set of passive-skill prototypes and writes them
 * under the same asset name, using the same type-name setting the loader uses.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Threading;
using Newtonsoft.Json;

/// <summary>
/// 触发性被动技能管理类
/// 技能管理器只管技能原型
/// </summary>
public class SceneSkillManager : Singleton<SceneSkillManager>
{
    #region 模板
    /// <summary>
    /// Null until a load finishes. After any load it is non-null, because a failed parse is
    /// replaced by an empty dictionary.
    /// </summary>
    private Dictionary<int, SceneSkill> _passiveSkillTemplateDict    = null;  // [id, passiveSkill]
    /// <summary>
    /// The setter writes with Interlocked.Exchange, so the reset made by the completion callback
    /// from the task's context is an atomic, fenced write.
    /// </summary>
    private int _asyncTaskId;      // 异步任务Id，0表示没有任务

    protected override void Awake()
    {
        base.Awake();
    }

    public int AsyncTaskId
    {
        get { return _asyncTaskId; }
        private set { Interlocked.Exchange(ref _asyncTaskId, value); }
    }
    /// <summary>
    /// The text asset is read on the calling thread. Only the JSON parse is handed to the async
    /// task, and the text is passed along as the task's context object.
    /// </summary>
    public void LoadTemplateAsync()
    {
        float timeBefore = Time.realtimeSinceStartup;
        string json = Singleton<ResourceManager>.Instance.LoadTextAsset("SceneSkillConfig");
        if (Global.LOG)
        {
            Debug.Log(string.Format("Finish load scene skill text, elapsed: {0}, start async load!", Time.realtimeSinceStartup - timeBefore));
        }
        // 添加异步任务
        AsyncTaskId = Singleton<GameInitializer>.Instance.AddAsyncTask(LoadTemplateCallback, json);
    }

    // 回调函数
    private void LoadTemplateCallback(object threadContext)
    {
        // The context is the JSON string that was given to AddAsyncTask. The id is reset only
        // after the dictionary has been assigned, so a reader that sees 0 finds the templates in
        // place.
        string json = threadContext as string;
        LoadTemplateFromJson(json);
        AsyncTaskId = 0;   // 重置异步Id
    }

    private void LoadTemplateFromJson(string json)
    {
        JsonSerializerSettings config = new JsonSerializerSettings();
        // With TypeNameHandling.Auto, JSON.NET reads $type tags where a value's type differs from
        // the declared one, so dictionary values deserialize to their concrete subclasses.
        config.TypeNameHandling = TypeNameHandling.Auto;
        _passiveSkillTemplateDict = JsonConvert.DeserializeObject<Dictionary<int, SceneSkill>>(json, config);
        // If deserialization yields null, an empty dictionary is substituted so later lookups
        // simply miss and LoadTemplate does not parse again.
        if (_passiveSkillTemplateDict == null)
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning("Failed to load Passive skill template!");
            }

            _passiveSkillTemplateDict = new Dictionary<int, SceneSkill>();
        }
    }

    /// <summary>
    /// Three outcomes: if an async load is in flight, block on it and return; if templates already
    /// exist, do nothing; otherwise read and parse the text synchronously. Repeated calls therefore
    /// parse at most once.
    /// </summary>
    public void LoadTemplate()
    {
        // 如果异步存在就等待
        int taskId = AsyncTaskId;
        if (taskId != 0)
        {
            Singleton<GameInitializer>.Instance.WaitForAsyncTask(taskId);
            return;
        }

        if (_passiveSkillTemplateDict != null)
        {
            return;  // 属性模板已存在
        }

        float timeBefore = Time.realtimeSinceStartup;
        string json = Singleton<ResourceManager>.Instance.LoadTextAsset("SceneSkillConfig");
        LoadTemplateFromJson(json);
        if (Global.LOG)
        {
            Debug.Log(string.Format("Finish load passive skill config, elapsed: {0}", Time.realtimeSinceStartup - timeBefore));
        }
    }

    public SceneSkill GetTemplate(int id)
    {
        SceneSkill passiveSkill = null;
        // An unknown id returns null and logs in debug builds. A load must have run first, because
        // the dictionary is null until then.
        if (!_passiveSkillTemplateDict.TryGetValue(id, out passiveSkill))
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning(string.Format("Invalid passive skill {0}!", id));
            }
        }

        return passiveSkill;
    }
    #endregion

    public SceneSkill CreateInstance(int id)
    {
        SceneSkill template = GetTemplate(id);
        if (template == null)
        {
            return null;
        }
        // Callers get a DeepClone rather than the template, so per-instance changes such as Level
        // and OwnerCamp are made on a separate object from the shared prototype.
        return template.DeepClone();
    }

    public string GetPassiveSkillDesc(int skillId, int level)
    {
        SceneSkill template = GetTemplate(skillId);
        if (template != null)
        {
            return template.GetDesc(level);
        }
        return string.Empty;
    }
#region SaveConfig
    /// <summary>
    /// Builds sample prototypes that share one two-level buff table: level 1 adds buffs 6 and 7 at
    /// level 1, and level 2 adds them at level 2. Skills 1, 2 and 3 differ only in one integer
    /// argument.
    /// </summary>
    private void SaveTemplate()    
    {
        Dictionary<int, PassiveSkill> templateDict = new Dictionary<int, PassiveSkill>();

        // 测试
        BuffConfig[][] buffs = new BuffConfig[2][];   // 2个级别
        buffs[0] = new BuffConfig[2];                 // 每个级别有不同的BuffID
        buffs[0][0] = new BuffConfig(6, 1);
        buffs[0][1] = new BuffConfig(7, 1);
        buffs[1] = new BuffConfig[2];
        buffs[1][0] = new BuffConfig(6, 2);
        buffs[1][1] = new BuffConfig(7, 2);
        float[] triggerChance = new float[] {0.5f, 0.6f, 0.7f};
        // Add hit buff skill
        HitBuffSkill templateSkill = new HitBuffSkill(1, true, PassiveSkill.AffectTarget.Self, 
            102, 14015, buffs, 1, triggerChance, AttackType.Skill, 2, ActorSpecialState.State.None,
            ActorBaseState.OnHurt, PassiveSkill.ActiveType.None);
        templateDict.Add(templateSkill.Id, templateSkill);

        // Hit buff skill
        templateSkill = new HitBuffSkill(2, true, PassiveSkill.AffectTarget.Self,
            102, 14015, buffs, 1, triggerChance, AttackType.Skill, 3, ActorSpecialState.State.None,
            ActorBaseState.OnHurt, PassiveSkill.ActiveType.None);
        templateDict.Add(templateSkill.Id, templateSkill);

        // Hit buff skill
        templateSkill = new HitBuffSkill(3, true, PassiveSkill.AffectTarget.Self, 
            102, 14015, buffs, 1, triggerChance, AttackType.Skill, 1, ActorSpecialState.State.None,
            ActorBaseState.OnHurt, PassiveSkill.ActiveType.None);
        templateDict.Add(templateSkill.Id, templateSkill);

        // Attribute boundary
        AttributeBuffSkill.AttributeBoundary[] attributeBoundaries = new AttributeBuffSkill.AttributeBoundary[3];
        attributeBoundaries[0].minValue = 0.2f;
        attributeBoundaries[0].maxValue = 0.7f;
        attributeBoundaries[1].minValue = 0.2f;
        attributeBoundaries[1].maxValue = 0.7f;
        attributeBoundaries[2].minValue = 0.2f;
        attributeBoundaries[2].maxValue = 0.7f;
        // Attribute buff
        AttributeBuffSkill attrSkill = new AttributeBuffSkill(4, true, PassiveSkill.AffectTarget.Self, 
            102, 14015, buffs, 1, AttributeBuffSkill.AttributeType.Hp, attributeBoundaries, true,
            PassiveSkill.ActiveType.None);
        templateDict.Add(attrSkill.Id, attrSkill);

        // ActorBaseStateBuffSkill
        ActorBaseStateSkill baseStateBuff = new ActorBaseStateSkill(7, true, PassiveSkill.AffectTarget.Self, 
            102, 14015, buffs, 1, ActorBaseState.Attack, false, PassiveSkill.ActiveType.None);
        templateDict.Add(baseStateBuff.Id, baseStateBuff);

        // ActorMiscStateSkill
        ActorMiscStateSkill miscStateSkill = new ActorMiscStateSkill(8, true, PassiveSkill.AffectTarget.Self, 
            102, 14015, buffs, 1, ActorMiscState.DefendBroken, PassiveSkill.ActiveType.None);
        templateDict.Add(miscStateSkill.Id, miscStateSkill);

        // ActorOnHurtState
        ActorOnHurtStateSkill onHurtState = new ActorOnHurtStateSkill(9, true, PassiveSkill.AffectTarget.Self, 
            102, 14015, buffs, 1, ActorOnHurtState.Floating, PassiveSkill.ActiveType.None);
        templateDict.Add(onHurtState.Id, onHurtState);

        // ActorPreBaseState
        ActorPreBaseStateSkill preBaseStateSkill = new ActorPreBaseStateSkill(10, true, 
            PassiveSkill.AffectTarget.Self, 102, 14015, buffs, 1, ActorBaseState.Attack, PassiveSkill.ActiveType.None);
        templateDict.Add(preBaseStateSkill.Id, preBaseStateSkill);

        // AutomaticSkill
        AutomaticSkill autoSkill = new AutomaticSkill(11, true, PassiveSkill.AffectTarget.Self, 
            102, 14015, buffs, 1, PassiveSkill.ActiveType.None);
        templateDict.Add(autoSkill.Id, autoSkill);

        // CritDamageSkill
        CritDamageSkill critPowerSkill = new CritDamageSkill(12, true, PassiveSkill.AffectTarget.Self, 
            102, 14015, buffs, 1, PassiveSkill.ActiveType.None);
        templateDict.Add(critPowerSkill.Id, critPowerSkill);

        // HurtBuffSkill
        HurtBuffSkill hurtBuffSkill = new HurtBuffSkill(13, true, PassiveSkill.AffectTarget.Self, 
            102, 14015, buffs, 1, triggerChance, AttackType.Skill, ActorSpecialState.State.None,
            ActorBaseState.OnHurt, PassiveSkill.ActiveType.None);
        templateDict.Add(hurtBuffSkill.Id, hurtBuffSkill);
  
        JsonSerializerSettings config = new JsonSerializerSettings();
        config.TypeNameHandling = TypeNameHandling.Auto;
        // Serialized with the same TypeNameHandling.Auto setting as the loader, so the $type tags
        // round-trip.
        string json = JsonConvert.SerializeObject(templateDict, Formatting.Indented, config);
        ResourceManager.SaveTextFile("SceneSkillConfig", json, ".txt");
    }
#endregion
}
