using UnityEngine;
using Newtonsoft.Json;

/// <summary>
/// An effect on a battle actor, the actor-side twin of SceneBuff. Templates come from the
/// BuffConfig text (typed JSON); actors get clones from BuffManager and return them there.
/// </summary>
public abstract class Buff : IDeepCloneable<Buff>
{
    private int _level = 1;

    private int _id;
    private int _descId;                // 描述Id，UI面板上的备注信息
    private int _fxId;
    private int _flag;                  // 标志位 1是Effect 2是消极Effect 4是Effect时出发UI界面

    private int _overCount;
    private float[] _duration;          // 持续时间，各等级的时长；null表示一直存在
    private float _durationLeft;
    private bool _isEnabled;

    private float _updateInterval = 1;  // OnTick间隔
    private float _elapsedTime;

    protected ActorAttackState _target; // buff在谁身上
    protected ActorAttackState _caster; // 谁加的buff

    public Buff() { }

    public Buff(int id, float[] duration, int descId, int fxId, int flag)
    {
        _id = id;
        _duration = duration;
        _descId = descId;
        _fxId = fxId;
        _flag = flag;
    }

    #region Properties
    public int Id
    {
        get { return _id; }
        set { _id = value; }
    }

    public int DescId
    {
        get { return _descId; }
        set { _descId = value; }
    }

    public int FxId
    {
        get { return _fxId; }
        set { _fxId = value; }
    }

    public int Flag
    {
        get { return _flag; }
        set { _flag = value; }
    }

    public float[] Duration
    {
        get { return _duration; }
        set { _duration = value; }
    }

    [JsonIgnore]
    public int Level
    {
        get { return _level; }
    }

    [JsonIgnore]
    public float DurationLeft
    {
        get { return _durationLeft; }
        protected set { _durationLeft = value; }
    }

    [JsonIgnore]
    public virtual float LeftTime
    {
        get { return _durationLeft; }
    }

    [JsonIgnore]
    public virtual BuffType BaseType
    {
        get { return BuffType.None; }
    }

    [JsonIgnore]
    protected string TargetCharName
    {
        get { return _target == null ? string.Empty : _target.Actor.ActorName; }
    }

    [JsonIgnore]
    public bool IsEnabled
    {
        get { return _isEnabled; }
    }

    [JsonIgnore]
    public virtual int OverlayCount
    {
        get { return _overCount; }
        set { _overCount = value; }
    }

    [JsonIgnore]
    public virtual bool IsOverlapped
    {
        get { return false; }
    }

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
    /// Overwrites the config fields in place so a pooled instance can take another template of the
    /// same type.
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
    /// Encrypts the template's values in place, once, after loading.
    /// </summary>
    public virtual void Encrypt()
    {
    }

    /// <summary>
    /// A second call while enabled does nothing; Reset refreshes a live instance.
    /// </summary>
    public void Enable(ActorAttackState target, ActorAttackState caster, int level)
    {
        if (_isEnabled)
        {
            return;
        }

        _isEnabled = true;
        _target = target;
        _caster = caster;
        _level = level;

        Init();
        OnEnable();
    }

    // 初始化时间和一些状态
    private void Init()
    {
        _elapsedTime = 0;
        _durationLeft = GetDuration(_level);
        OnInit();
        InitLeftTime(_durationLeft);
    }

    public void ResetLeftTime(float leftTime)
    {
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

    public void Disable()
    {
        if (!_isEnabled)
        {
            return;
        }

        _isEnabled = false;
        OnDisable();
        _durationLeft = 0;
        _target = null;
        _caster = null;
    }

    /// <summary>
    /// Refreshes a live buff with a new level and caster; its time starts again.
    /// </summary>
    public void Reset(int level, ActorAttackState caster)
    {
        _level = level;
        _caster = caster;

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
    /// At most one OnTick a call. A remaining time of zero or less means no expiry.
    /// </summary>
    public void Tick(float delta)
    {
        if (!_isEnabled)
        {
            return;
        }

        _elapsedTime += delta;
        if (_elapsedTime >= _updateInterval)
        {
            OnTick(_updateInterval);
            _elapsedTime -= _updateInterval;
            // The tick may have ended the buff, e.g. by killing its target.
            if (!_isEnabled)
            {
                return;
            }
        }

        if (_durationLeft > 0)
        {
            _durationLeft -= delta;
            if (_durationLeft <= 0)
            {
                _target.RemoveBuff(_id);
            }
        }
    }

    protected virtual void OnTick(float delta)
    {
    }

    /// <summary>
    /// A level above the configured count uses the last entry; no durations gives 0 (no expiry).
    /// </summary>
    protected float GetDuration(int level)
    {
        if (_duration == null || _duration.Length == 0)
            return 0;

        if (_duration.Length < level)
            level = _duration.Length;

        return _duration[level - 1];
    }

    public abstract Buff DeepClone();

    public abstract void DeepClone(Buff buff);
}
