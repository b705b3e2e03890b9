/*
 * Holds passive skill templates keyed by id, parsed from the PassiveSkillConfig text asset, and
 * hands out their descriptions and clones. LoadTemplateAsync reads the text on the calling thread
 * and queues the JSON parse as a GameInitializer task. LoadTemplate either waits for that task or
 * parses synchronously. AsyncTaskId holds the queued task's id, and the callback sets it back to 0
 * once parsing ends. GetTemplate, CreateInstance and GetPassiveSkillDesc expect a load to have
 * finished first. SaveTemplate writes a fixed sample set in the same JSON format.
 */
using System.Collections.Generic;
using System.Threading;
using Newtonsoft.Json;
using UnityEngine;

public class PassiveSkillManager : Singleton<PassiveSkillManager>
{
    protected override void Awake()
    {
        base.Awake();
    }

    public int AsyncTaskId
    {
        get { return _asyncTaskId; }
        private set
        {
            // Writes go through Interlocked.Exchange because the callback clears the id from the
            // worker thread.
            System.Threading.Interlocked.Exchange(ref _asyncTaskId, value);
        }
    }

    public void LoadTemplateAsync()
    {
        float time = Time.realtimeSinceStartup;
        // The text asset is read here on the calling thread; only the JSON parse is handed to the
        // task.
        string jsonText = Singleton<ResourceManager>.Instance.LoadTextAsset("PassiveSkillConfig");

        if (Global.LOG)
        {
            Debug.LogFormat("Finish load passive skill text, elapsed: {0}, start async load!", Time.realtimeSinceStartup - time);
        }
        AsyncTaskId = Singleton<GameInitializer>.Instance.AddAsyncTask(LoadTemplateCallback, jsonText);
    }

    private void LoadTemplateCallback(object threadContext)
    {
        // 在单独线程里调用
        string json = threadContext as string;
        LoadTemplateFromJson(json);
        // Cleared only after the dictionary is assigned, so a nonzero id means parsing may still
        // be running.
        AsyncTaskId = 0;
    }

    private void LoadTemplateFromJson(string json)
    {
        // TypeNameHandling.Auto reads the type names written into the JSON, so each entry is
        // rebuilt as its concrete PassiveSkill subclass, such as HitBuffSkill; SaveTemplate writes
        // with the same setting.
        JsonSerializerSettings setting = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.Auto
        };

        _passiveSkillTemplateDict = JsonConvert.DeserializeObject<Dictionary<int, PassiveSkill>>(json, setting);

        if (_passiveSkillTemplateDict == null)
        {
            if (Global.DEBUG)
                UnityEngine.Debug.LogWarning("Failed to load Passive skill template!");
            // A null parse result becomes an empty dictionary, so later lookups find nothing
            // instead of failing on null.
            _passiveSkillTemplateDict = new Dictionary<int, PassiveSkill>();
        }
    }

    public void LoadTemplate()
    {
        int asyncTaskId = AsyncTaskId;

        // While an async parse is pending, this blocks on it and returns without loading again.
        if (asyncTaskId != 0)
        {
            Singleton<GameInitializer>.Instance.WaitForAsyncTask(asyncTaskId);
            return;
        }

        // The templates are already loaded, either synchronously or by a finished async task.
        if (_passiveSkillTemplateDict != null)
            return;

        float t0 = Time.realtimeSinceStartup;
        string jsonText = Singleton<ResourceManager>.Instance.LoadTextAsset("PassiveSkillConfig");
        LoadTemplateFromJson(jsonText);

        if (Global.LOG)
            Debug.Log(string.Format("Finish load passive skill config, elapsed: {0}", Time.realtimeSinceStartup - t0));
    }

    public PassiveSkill GetTemplate(int id)
    {
        PassiveSkill skill = null;

        // An unknown id returns null and logs a warning in debug builds.
        if (!_passiveSkillTemplateDict.TryGetValue(id, out skill))
        {
            if (Global.DEBUG)
                UnityEngine.Debug.LogWarning(string.Format("Invalid passive skill {0}!", id));
        }

        return skill;
    }

    public PassiveSkill CreateInstance(int id)
    {
        PassiveSkill skill = GetTemplate(id);

        if (skill == null)
            return null;

        // Callers get the result of DeepClone rather than the stored template itself.
        return skill.DeepClone();
    }

    public string GetPassiveSkillDesc(int skillId, int level)
    {
        PassiveSkill skill = GetTemplate(skillId);

        if (skill != null)
            return skill.GetDesc(level);
        // Unknown skill ids yield an empty description.
        return string.Empty;
    }

    private void SaveTemplate()
    {
        // This local dictionary shadows the field, so saving never changes the loaded templates.
        Dictionary<int, PassiveSkill> _passiveSkillTemplateDict = new Dictionary<int, PassiveSkill>();

        // Test
        {
            int[] levels = new int[] { 6, 7 };
            // Two rows of BuffConfig pairs, shared by every sample skill below.
            BuffConfig[][] config = new BuffConfig[][]
            {
                new BuffConfig[] { new BuffConfig(6, 1), new BuffConfig(7, 1) },
                new BuffConfig[] { new BuffConfig(6, 2), new BuffConfig(7, 2) },
            };

            float[] pct = new float[] { 0.5f, 0.6f, 0.7f };
            HitBuffSkill slillHitBuffSkill = new HitBuffSkill(1, true, PassiveSkill.AffectTarget.Self, 102, 14015, config, 1f, pct, AttackType.Skill, 2, ActorSpecialState.State.None, ActorBaseState.OnHurt, PassiveSkill.ActiveType.None);
            // Dictionary.Add throws on a repeated key, so each sample needs a distinct Id.
            _passiveSkillTemplateDict.Add(slillHitBuffSkill.Id, slillHitBuffSkill); 

            slillHitBuffSkill = new HitBuffSkill(2, true, PassiveSkill.AffectTarget.Self, 102, 14015, config, 1f, pct, AttackType.Skill, 3, ActorSpecialState.State.None, ActorBaseState.OnHurt, PassiveSkill.ActiveType.None);
            _passiveSkillTemplateDict.Add(slillHitBuffSkill.Id, slillHitBuffSkill);

            slillHitBuffSkill = new HitBuffSkill(3, true, PassiveSkill.AffectTarget.Self, 102, 14015, config, 1f, pct, AttackType.Skill, 1, ActorSpecialState.State.None, ActorBaseState.OnHurt, PassiveSkill.ActiveType.None);
            _passiveSkillTemplateDict.Add(slillHitBuffSkill.Id, slillHitBuffSkill);


            // Each of the three boundary entries gets the same 0.2 to 0.7 range.
            AttributeBuffSkill.AttributeBoundary[] boundaries = new AttributeBuffSkill.AttributeBoundary[3];
            boundaries[0].minValue = 0.2f;
            boundaries[0].maxValue = 0.7f;

            boundaries[1].minValue = 0.2f;
            boundaries[1].maxValue = 0.7f;

            boundaries[2].minValue = 0.2f;
            boundaries[2].maxValue = 0.7f;
            AttributeBuffSkill attributeBuffSkill = new AttributeBuffSkill(4, true, PassiveSkill.AffectTarget.Self, 102, 14015, config, 1f, AttributeBuffSkill.AttributeType.Hp, boundaries, true, PassiveSkill.ActiveType.None);
            _passiveSkillTemplateDict.Add(attributeBuffSkill.Id, attributeBuffSkill);

            ActorBaseStateSkill actorBaseStateSkill = new ActorBaseStateSkill(7, true, PassiveSkill.AffectTarget.Self, 102, 14015, config, 1f, ActorBaseState.Attack, false, PassiveSkill.ActiveType.None);
            _passiveSkillTemplateDict.Add(actorBaseStateSkill.Id, actorBaseStateSkill);

            ActorMiscStateSkill actorMiscStateSkill = new ActorMiscStateSkill(8, true, PassiveSkill.AffectTarget.Self, 102, 14015, config, 1f, ActorMiscState.DefendBroken, PassiveSkill.ActiveType.None);
            _passiveSkillTemplateDict.Add(actorMiscStateSkill.Id, actorMiscStateSkill);

            ActorOnHurtStateSkill actorOnHurtStateSkill = new ActorOnHurtStateSkill(9, true, PassiveSkill.AffectTarget.Self, 102, 14015, config, 1f, ActorOnHurtState.Floating, PassiveSkill.ActiveType.None);
            _passiveSkillTemplateDict.Add(actorOnHurtStateSkill.Id, actorOnHurtStateSkill);

            ActorPreBaseStateSkill actorPreBaseStateSkill = new ActorPreBaseStateSkill(10, true, PassiveSkill.AffectTarget.Self, 102, 14015, config, 1f, ActorBaseState.Attack, PassiveSkill.ActiveType.None);
            _passiveSkillTemplateDict.Add(actorPreBaseStateSkill.Id, actorPreBaseStateSkill);

            AutomaticSkill automaticSkill = new AutomaticSkill(11, true, PassiveSkill.AffectTarget.Self, 102, 14015, config, 1f, PassiveSkill.ActiveType.None);
            _passiveSkillTemplateDict.Add(automaticSkill.Id, automaticSkill);

            CritDamageSkill critDamageSkill = new CritDamageSkill(12, true, PassiveSkill.AffectTarget.Self, 102, 14015, config, 1f, PassiveSkill.ActiveType.None);
            _passiveSkillTemplateDict.Add(critDamageSkill.Id, critDamageSkill);

            HurtBuffSkill hurtBuffSkill = new HurtBuffSkill(13, true, PassiveSkill.AffectTarget.Self, 102, 14015, config, 1f, pct, AttackType.Skill, ActorSpecialState.State.None, ActorBaseState.OnHurt, PassiveSkill.ActiveType.None);
            _passiveSkillTemplateDict.Add(hurtBuffSkill.Id, hurtBuffSkill);
        }

        JsonSerializerSettings setting = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.Auto
        };

        // Indented output with the same type-name handling as loading, so LoadTemplateFromJson can
        // read the file back.
        string json = JsonConvert.SerializeObject(_passiveSkillTemplateDict, Newtonsoft.Json.Formatting.Indented, setting);
        ResourceManager.SaveTextFile("PassiveSkillConfig", json, ".txt");
    }

    private Dictionary<int, PassiveSkill> _passiveSkillTemplateDict;
    private int _asyncTaskId;
}
