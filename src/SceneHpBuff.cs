/*
 * Timed buff that changes health at each OnTick. For every living, non-skeleton actor in the
 * target camp, the change is a fraction of that actor's Health. The fraction comes from the
 * per-level Values table when the buff is enabled or reset. A negative fraction is dealt as damage
 * over time and a positive one is added as healing. SceneNoticeBuff carries no effect of its own
 * and only lasts for its duration.
 */
using UnityEngine;
using Newtonsoft.Json;
/// <summary>
/// 按比例周期性改变目标阵营的生命值。
/// </summary>
public class SceneHpBuff : SceneBuff
{
    private float[] _values;
    /// <summary>
    /// Per-level fraction chosen in OnInit; its sign decides between damage and healing.
    /// </summary>
    float effectValue = 0;

    public SceneHpBuff() { }

    public SceneHpBuff(int id, float[] duration, int descId, int fxId, int flag, float[] values)
        : base(id, duration, descId, fxId, flag)
    {
        _values = values;
    }

    public void Init(int id, float[] duration, int descId, int fxId, int flag, float[] values)
    {
        Init(id, duration, descId, fxId, flag);
        _values = values;
    }

    public override SceneBuff DeepClone()
    {
        // The clone receives the same Duration and _values arrays, not copies of them.
        return new SceneHpBuff(Id, Duration, DescId, FxId, Flag, _values);
    }

    public override SceneBuffType BaseType
    {
        get
        {
            return SceneBuffType.SceneHpBuff;
        }
    }

    public override void DeepClone(SceneBuff buff)
    {
        var sceneHpBuff = buff as SceneHpBuff;
        sceneHpBuff.Init(Id, Duration, DescId, FxId, Flag,_values);
    }

    /// <summary>
    /// 效果值
    /// </summary>
    public float[] Values
    {
        get { return _values; }
        set { _values = value; }
    }

    protected override void OnInit()
    {
        int level = Level;
        if(Level > _values.Length && Global.DEBUG)
        {
            Debug.LogWarning(string.Format("RandomKillBuff {0}, No _value for level {1}", Id, Level));
        }

        // Levels past the end of the table use the last value: values {-0.05, -0.1} at level 4
        // give -0.1.
        if(level > _values.Length)
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning(string.Format("TimeOffsetBuff {0}, No value for level {1}", Id, Level));
            }
            level = _values.Length;
        }
        effectValue = _values[level - 1];
    }

    protected override void OnEnable()
    {

    }

    protected override void OnTick(float delta)
    {
        // Camp.MaxCount means both camps, so BuffTakeEffect can fire twice in one tick.
        var currentCamp = GetTargetCamp();
        if (currentCamp == Camp.MaxCount)
        {
            Dot(Camp.Player);
            Dot(Camp.Enemy);
        }
        else if (currentCamp == Camp.Player)
        {
            Dot(Camp.Player);
        }
        else if (currentCamp == Camp.Enemy)
        {
            Dot(Camp.Enemy);
        }
    }

    private void Dot(Camp camp)
    {
        var actors = Singleton<LevelManager>.Instance.GetActorList(camp);

        //Buff对player和enemy有效
        int cnt = actors.Count;
        bool hasDamaged = false;
        for (int i = 0; i < cnt; ++i)
        {
            ActorBasicState actor = actors[i];
            if (!actor.IsAlive || actor.FormType == FormType.Skeleton)
                continue;

            hasDamaged = true;
            // Example: Health 200 and effectValue -0.05 give a diff of -10. That is dealt as a
            // 10-point DOT credited to the actor's own Attack. An effectValue of 0.1 heals 20.
            float diff = actor.Health * effectValue;//这个值的正负决定增减
            if(effectValue < 0)
            {
                actor.OnDOT(actor.Attack, Mathf.Abs(diff), false, ActorBasicState.HpChangeMiscType.Default);
            }
            else
            {
                actor.ModifyHealth(diff, false, false);
            }
        }

        //有被作用的才需要显示
        if (hasDamaged)
        {
            Singleton<SceneBuffUtil>.Instance.BuffTakeEffect(this);
        }
    }

}
/// <summary>
/// 没有功能，只是显示通知
/// </summary>
public class SceneNoticeBuff : SceneBuff
{
    public SceneNoticeBuff() { }
    public SceneNoticeBuff(int id, float[] duration, int descId, int fxId, int flag)
        : base(id, duration, descId, fxId, flag)
    {
    }
    public void Init(int id, float[] duration, int descId, int fxId, int flag)
    {
        base.Init(id, duration, descId, fxId, flag);
    }

    /// <summary>
    /// The new instance shares the template's Duration array.
    /// </summary>
    public override SceneBuff DeepClone()
    {
        return new SceneNoticeBuff(Id, Duration, DescId, FxId, Flag);
    }

    public override SceneBuffType BaseType
    {
        get
        {
            return SceneBuffType.SceneNoticeBuff;
        }
    }

    public override void DeepClone(SceneBuff buff)
    {
        // The cast expects a SceneNoticeBuff. CreateInstance only passes pooled objects of the
        // template's exact type.
        var sceneNoticeBuff = buff as SceneNoticeBuff;
        sceneNoticeBuff.Init(Id, Duration, DescId, FxId, Flag);
    }

    protected override void OnInit()
    {
    }

    protected override void OnEnable()
    {
    }

}
