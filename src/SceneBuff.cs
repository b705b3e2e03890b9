/*
 * Base class for timed scene effects. A template holds the per-level durations and the config ids.
 * An instance is enabled with a level, an owner camp and a target, and is then ticked to run its
 * periodic effect and count down its lifetime. Enable and Reset both go through the private Init,
 * which picks the level's duration before the OnInit and InitLeftTime hooks run; subclasses add
 * their behaviour through the virtual On* hooks. When Tick brings the remaining time to zero, the
 * buff asks SceneBuffUtil to remove it by id and camp. The static helpers store floats as
 * ObscuredFloat-encrypted bit patterns and turn them back into numbers.
 */
using UnityEngine;
using Newtonsoft.Json;

/// <summary>
/// 效果类型
/// </summary>
public abstract class SceneBuff : IDeepCloneable<SceneBuff>
{
    public enum SceneBuffType
    {
        None = 0,
        RandomKillBuff = 1, //随机秒杀
        SceneHpBuff = 2, //回合血量变化(负数是减少生命)
        BattleTimeLimitBuff = 3, //增加战斗时间限制
        SceneNoticeBuff = 4, //提示玩家的文字
    }

    /// <summary>
    /// Starts at 1 because GetDuration reads _duration[level - 1].
    /// </summary>
    private int _level = 1;

    private int _id;                    // buff传入的参数：buffId
    private int _descId;                // 描述Id，UI面板上的备注信息
    private int _fxId;
    private int _flag;      //标志位 1是Effect 2是消极Effect 4是Effect时出发UI界面


    private int _overCount;
    private float[] _duration;          // 持续时间，各等级的时长
    private float _durationLeft;        // 剩余时间
    private bool _isEnabled;            // 是否已经启用，启用了才会Tick

    /// <summary>
    /// Seconds of gathered time between two OnTick calls. Subclasses can change it through
    /// UpdateInterval.
    /// </summary>
    private float _updateInterval = 1; //刷新间隔
    /// <summary>
    /// Time gathered since the last OnTick. Tick subtracts one interval each time it fires, so any
    /// leftover carries into the next call.
    /// </summary>
    private float _elapsedTime;

    private Camp _ownerCamp;    // buff拥有者的阵营
    private SceneAffectTarget _targetType;     // 影响目标

    public SceneBuff() { }

    public SceneBuff(int id, float[] duration, int descId, int fxId, int flag)
    {
        _id = id;
        _duration = duration;
        _descId = descId;
        _fxId = fxId;
        _flag = flag;
    }

    #region Properties

    /// <summary>
    /// 绑定配置的ID
    /// </summary>
    public int Id
    {
        get { return _id; }
        set { _id = value; }
    }

    /// <summary>
    /// 描述ID，面板展示
    /// </summary>
    public int DescId
    {
        get { return _descId; }
        set { _descId = value; }
    }

    /// <summary>
    /// feedbackId，监听的事件Id
    /// </summary>
    public int FxId
    {
        get { return _fxId; }
        set { _fxId = value; }
    }

    /// <summary>
    /// 标志位
    /// </summary>
    public int Flag
    {
        get { return _flag; }
        set { _flag = value; }
    }

    /// <summary>
    /// buff影响对象
    /// </summary>
    [JsonIgnore]
    public SceneAffectTarget TargetType
    {
        get { return _targetType; }
        set { _targetType = value; }
    }

    /// <summary>
    /// Buff的当前阵营
    /// </summary>
    [JsonIgnore]
    public Camp OwnerCamp
    {
        get { return _ownerCamp; }
        set { _ownerCamp = value; }
    }

    /// <summary>
    /// 当前等级
    /// </summary>
    [JsonIgnore]
    public int Level
    { get { return _level; } }

    /// <summary>
    /// 持续时间
    /// </summary>
    public float[] Duration
    {
        get { return _duration; }
        set { _duration = value; }
    }

    /// <summary>
    /// 当前buff的总持续时间
    /// </summary>
    [JsonIgnore]
    public float CurDuration
    { get { return GetDuration(_level); } }

    /// <summary>
    /// 剩余持续时间
    /// </summary>
    [JsonIgnore]
    public float DurationLeft
    {
        get { return _durationLeft; }
        protected set { _durationLeft = value; }
    }

    /// <summary>
    /// 用于buff可能会有回合血量等的剩余时间
    /// </summary>
    [JsonIgnore]
    public virtual float LeftTime
    {
        get { return 0; }
    }

    /// <summary>
    /// Buff枚举类型
    /// </summary>
    [JsonIgnore]
    public virtual SceneBuffType BaseType
    {
        get { return SceneBuffType.None; }
    }

    /// <summary>
    /// 是否具有免疫
    /// </summary>
    [JsonIgnore]
    public virtual bool CanBeImmune
    {
        get { return true; }
    }

    /// <summary>
    /// 是否已经启用（假如时间结束，就会被禁用）
    /// </summary>
    [JsonIgnore]
    public bool IsEnabled
    {
        get { return _isEnabled; }
    }

    /// <summary>
    /// 当前叠加的次数
    /// </summary>
    [JsonIgnore]
    public virtual int OverlayCount
    {
        get { return _overCount; }
        set { _overCount = value; }
    }

    /// <summary>
    /// 判断是否是叠加效果
    /// </summary>
    [JsonIgnore]
    public virtual bool IsOverlapped
    {
        get { return false; }
    }

    /// <summary>
    /// 配表的最大叠加次数，子类如果是叠加效果就要重写，判断叠加异常
    /// </summary>
    [JsonIgnore]
    public virtual int MaxOverlayCount
    {
        get { return 0; }
    }

    [JsonIgnore]
    protected float UpdateInterval
    {
        get { return _updateInterval; }
        set { _updateInterval = value; }
    }

    #endregion


    /// <summary>
    /// Refills the configuration fields of an existing object. The subclasses' DeepClone(SceneBuff)
    /// use it to turn a pooled instance into a copy of another template.
    /// </summary>
    public void Init(int id, float[] duration, int descId, int fxId, int flag)
    {
        _id = id;
        _duration = duration;
        _descId = descId;
        _fxId = fxId;
        _flag = flag;
    }

    /// <summary>
    /// Hook that SceneBuffManager calls on each template right after loading. The base version
    /// leaves every value unchanged.
    /// </summary>
    public virtual void Encrypt()
    {

    }

    /// <summary>
    /// Does nothing if the buff is already enabled. Level, camp and target are stored before Init
    /// so that Init can read the level's duration and later target lookups see the new camp.
    /// OnEnable runs last, after the timers are set.
    /// </summary>
    public void Enable(int level, Camp camp, SceneAffectTarget target)
    {
        if (_isEnabled)
            return;

        _isEnabled = true;
        _level = level;
        _ownerCamp = camp;
        _targetType = target;

        Init();

        OnEnable();
    }

    // 初始化时间和一些状态
    private void Init()
    {
        _elapsedTime = 0;
        // A duration of 0, which also comes from a null _duration, leaves _durationLeft at 0. Tick
        // treats that as a buff that never runs out.
        _durationLeft = GetDuration(_level);
        OnInit();
        InitLeftTime(_durationLeft);
    }

    /// <summary>
    /// 重置剩余时间
    /// </summary>
    /// <param name="leftTime"></param>
    public void ResetLeftTime(float leftTime)
    {
        // Without a duration table the new left time is ignored and only a warning is logged.
        if (_duration == null)
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning(string.Format("buff:{0} time is null can't offset", Id));
            }
            return;
        }
        _durationLeft = leftTime;
        InitLeftTime(leftTime);
    }

    /// <summary>
    /// OnDisable runs while DurationLeft still holds the remaining time; it is set to zero
    /// afterwards.
    /// </summary>
    public void Disable()
    {
        if (!_isEnabled)
            return;

        _isEnabled = false;
        OnDisable();
        _durationLeft = 0;
    }

    // 用于cache，不改变_isEnabled
    public void Reset(int level, Camp camp, SceneAffectTarget target)
    {
        // SceneBuffUtil.AddBuff takes this path when a buff with the same id and camp is already
        // active. The duration restarts from the new level, and OnReset runs instead of OnEnable.
        _level = level;
        _ownerCamp = camp;
        _targetType = target;

        Init();
        OnReset();
    }

    protected virtual void OnInit()
    { }

    protected virtual void OnReset()
    { }

    protected virtual void OnEnable()
    { }

    protected virtual void OnDisable()
    { }

    protected virtual void InitLeftTime(float offset)
    { }

    public virtual string GetDesc(int level)
    {
        return string.Empty;
    }

    /// <summary>
    /// SceneBuffUtil calls this with a delta taken from BuffFixedTime. At most one OnTick fires per
    /// call. With an interval of 1 and a delta of 0.1, the tenth call reaches 1.0 and fires. A
    /// single delta of 2.5 fires once and keeps 1.5 for the next call.
    /// </summary>
    public void Tick(float curTime, float delta)
    {
        if (!_isEnabled)
            return;

        _elapsedTime += delta;
        if (_elapsedTime >= _updateInterval)
        {
            // OnTick receives the fixed interval, not the real time that has passed.
            OnTick(_updateInterval);
            _elapsedTime -= _updateInterval;
        }

        // Untimed buffs, whose DurationLeft is 0, skip the countdown. Removal goes through
        // SceneBuffUtil, which disables this instance and returns it to SceneBuffManager's pool.
        if (_durationLeft > 0)
        {
            _durationLeft -= delta;
            if (_durationLeft <= 0)
            {
                Singleton<SceneBuffUtil>.Instance.RemoveBuff(_id, OwnerCamp);
            }
        }
    }

    protected virtual void OnTick(float delta)
    {

    }

    /// <summary>
    /// Levels above the table length use the last entry: with durations {5, 10}, level 3 gives 10.
    /// A null table gives 0.
    /// </summary>
    protected float GetDuration(int level)
    {
        if (_duration == null)
            return 0;

        if (_duration.Length < level)
            level = _duration.Length;

        return _duration[level - 1];
    }


    /// <summary>
    /// 通过Target 字段直接获取指定阵营
    /// </summary>
    /// <returns></returns>
    protected Camp GetTargetCamp()
    {
        // Camp.MaxCount is the result for AllActor and for any other target type. SceneHpBuff
        // treats it as meaning both camps.
        var targetCamp = Camp.MaxCount;

        switch (TargetType)
        {
            case SceneAffectTarget.Teammates:
                // Any owner other than Player maps to Enemy here, and the reverse holds for
                // AllEnemies.
                targetCamp = OwnerCamp == Camp.Player ? Camp.Player : Camp.Enemy;
                break;
            case SceneAffectTarget.AllEnemies:
                targetCamp = OwnerCamp == Camp.Player ? Camp.Enemy : Camp.Player;
                break;
            case SceneAffectTarget.AllActor:
                targetCamp = Camp.MaxCount;
                break;
            default:
                targetCamp = Camp.MaxCount;
                break;
        }

        return targetCamp;
    }

    //加密
    public static void Encrypt(float[] values)
    {
        // Overwrites each entry in place. The int returned by ObscuredFloat.Encrypt is kept by
        // reading its bits as a float, so the array holds no readable numbers until each value
        // goes back through Decrypt(float).
        var cnt = values.Length;
        for (int i = 0; i < cnt; ++i)
        {
            values[i] = System.BitConverter.Int32BitsToSingle(CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat.Encrypt(values[i]));
        }
    }

    //解密
    public static float Decrypt(float value)
    {
        // Expects a value produced by Encrypt above, the encrypted int's bits kept in a float; the
        // bits read back give the encrypted form that Decrypt takes.
        int intValue = System.BitConverter.SingleToInt32Bits(value);
        return CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat.Decrypt(intValue);
    }

    //加密
    public static void Encrypt(BuffValue[] values)
    {
        // Encrypts baseValue and increment of each element in the same way; maxOverlayCount is
        // left as it is.
        var cnt = values.Length;
        for (int i = 0; i < cnt; ++i)
        {
            BuffValue value = values[i];
            value.baseValue = System.BitConverter.Int32BitsToSingle(CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat.Encrypt(value.baseValue));
            value.increment = System.BitConverter.Int32BitsToSingle(CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat.Encrypt(value.increment));
            // Writing the changed local copy back stores the change in the array slot.
            values[i] = value;
        }
    }
    //解密
    public static BuffValue Decrypt(BuffValue value)
    {
        // Builds a new BuffValue, so the encrypted input is left unchanged; maxOverlayCount is
        // copied as it is.
        BuffValue result = new BuffValue();
        result.baseValue = Decrypt(value.baseValue);
        result.increment = Decrypt(value.increment);
        result.maxOverlayCount = value.maxOverlayCount;
        return result;
    }

    /// <summary>
    /// Creates a new instance of the concrete type from this template. SceneBuffManager uses it
    /// when its pool holds no object of that type.
    /// </summary>
    public abstract SceneBuff DeepClone();

    /// <summary>
    /// Copies this template's configuration into an existing instance of the same concrete type.
    /// CreateInstance uses this to reuse a pooled object.
    /// </summary>
    public abstract void DeepClone(SceneBuff buff);
}
