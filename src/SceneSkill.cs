/*
 * Base class for level skills. Once enabled, a skill adds the buffs listed for its current level
 * to SceneBuffUtil under its owner camp, either at once or after a delay on a fixed-time timer.
 * BuffList is indexed by skill level minus one, and each entry gives a buff id and the buff level
 * to apply. Subclasses decide when to call AddBuff and RemoveBuff from their OnEnable and
 * OnDisable hooks. Disable also cancels a pending delayed add.
 */
using UnityEngine;
using Newtonsoft.Json;
/// <summary>
/// 关卡技能，按等级（可延时）添加一组SceneBuff
/// </summary>
public abstract class SceneSkill : IDeepCloneable<SceneSkill>
{
    public enum ActiveType
    {
        None = 0,
        DelayOffset = 1, //延时生效
    }

    private int _level = 1;

    private int _id;
    private bool _isAwaysAdd; //当持续过程中受到多次相同Buff是否添加
    private SceneAffectTarget _targetType; //buff影响目标类型
    private int _descId;
    private float _delay;
    private Camp _ownerCamp;
    private BuffConfig[][] _buffList;

    /// <summary>
    /// Pending delayed add. It is non-null only between scheduling and firing.
    /// </summary>
    private TimerEvent _delayAddTimer;
    private bool _isEnabled;
    private bool _isTriggered;//是否已经触发了

    #region Properties
    [JsonIgnore]
    public bool IsTriggered
    {
        get { return _isTriggered; }
    }

    /// <summary>
    /// 当前阵营
    /// </summary>
    [JsonIgnore]
    public Camp OwnerCamp
    {
        get { return _ownerCamp; }
        set { _ownerCamp = value; }
    }

    /// <summary>
    /// 是否已开启
    /// </summary>
    [JsonIgnore]
    public bool IsEnabled
    {
        get { return _isEnabled; }
    }

    public int Id
    {
        get { return _id; }
        set { _id = value; }
    }

    /// <summary>
    /// 当前技能等级
    /// </summary>
    [JsonIgnore]
    public int Level
    {
        get { return _level; }
        set { _level = value; }
    }

    /// <summary>
    /// 延时
    /// </summary>
    public float Delay
    {
        get { return _delay; }
        set { _delay = value; }
    }

    public bool IsAwaysAdd
    {
        get { return _isAwaysAdd; }
        set { _isAwaysAdd = value; }
    }

    public SceneAffectTarget TargetType
    {
        get { return _targetType; }
        set { _targetType = value; }
    }

    public int DescId
    {
        get { return _descId; }
        set { _descId = value; }
    }

    public BuffConfig[][] BuffList
    {
        get { return _buffList; }
        set { _buffList = value; }
    }

    #endregion

    public SceneSkill() { }
    public SceneSkill(int id, bool isAwaysAdd, SceneAffectTarget targetType, int descId, BuffConfig[][] buffList,
        float delay)
    {
        _id = id;
        _isAwaysAdd = isAwaysAdd;
        _targetType = targetType;
        _descId = descId;
        _buffList = buffList;
        _delay = delay;
    }

    public void Enable()
    {
        if (_isEnabled)
            return;

        _isEnabled = true;
        _isTriggered = false;

        // Negative delays are clamped to 0, which makes AddBuff add the buffs immediately.
        _delay = Mathf.Max(0, _delay);

        OnEnable();
    }

    public void Disable()
    {
        if (!_isEnabled)
            return;

        _isEnabled = false;
        _isTriggered = false;
        // OnDisable runs before the pending timer is cancelled, so a subclass's removal logic runs
        // even if the delayed add never happened.
        OnDisable();

        if (_delayAddTimer != null)
        {
            _delayAddTimer.Cancel();
            _delayAddTimer = null;
        }
    }

    protected virtual void OnEnable()
    { }

    protected virtual void OnDisable()
    { }

    public virtual string GetBuffDesc(int level)
    {
        return string.Empty;
    }

    public virtual string GetDesc(int level)
    {
        return string.Empty;
    }

    protected void AddBuff()
    {
        if (_delay > 0)
        {
            if (_delayAddTimer == null)//同一个触发器被触发多次时
            {
                _delayAddTimer = Singleton<TimerEventMgr>.Instance.Add(_delay, DoDelayAddBuff, TimeType.Fixed);
            }
        }
        else
        {
            AddBuffEx();
        }
    }

    private void DoDelayAddBuff()
    {
        // Cleared first so that a later AddBuff can schedule a new timer.
        _delayAddTimer = null;
        AddBuffEx();
    }

    private void AddBuffEx()
    {
        AddBuffImpl(TargetType);
        // Set only after the add has run, so IsTriggered stays false during a delay.
        _isTriggered = true;
    }

    /// <summary>
    /// 为技能添加Buff
    /// </summary>
    /// <param name="target"></param>
    private void AddBuffImpl(SceneAffectTarget target)
    {
        // Example: if BuffList holds rows for two levels, level 3 logs a warning and adds nothing.
        if (_level > _buffList.Length)
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning(string.Format("Passive skill {0}, No buff for level {1}", _id, _level));
            }
            return;
        }

        SceneBuffUtil buffUtil = Singleton<SceneBuffUtil>.Instance;
        foreach (BuffConfig config in _buffList[_level - 1])
        {
            int buffId = config.id;
            SceneBuff existBuff = buffUtil.FindBuff(buffId, OwnerCamp);
            // Buffs are keyed by id and camp, not by skill. An active buff from any source is
            // skipped unless IsAwaysAdd is set, in which case SceneBuffUtil.AddBuff resets it with
            // config.level.
            if (existBuff != null && !_isAwaysAdd)
            {
                continue;
            }
            buffUtil.AddBuff(buffId, config.level, OwnerCamp, target);
        }
    }

    protected void RemoveBuff()
    {
        SceneBuffUtil buffUtil = Singleton<SceneBuffUtil>.Instance;
        // Removes by id and owner camp, so a matching buff added by another source is removed as
        // well.
        var buffList = _buffList[_level - 1];
        for (int i = 0; i < buffList.Length; ++i)
        {
            var config = buffList[i];
            int buffId = config.id;
            buffUtil.RemoveBuff(buffId, OwnerCamp);
        }
    }

    public abstract SceneSkill DeepClone();
}
