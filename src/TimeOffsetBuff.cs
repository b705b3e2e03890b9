/*
 * On enable, adjusts the remaining time of the target's FadeToBlackBuff. Add extends it by the
 * level's offset, Reset sets it to the offset, and ResetToInit passes its current LeftTime back
 * through ResetLeftTime. Nothing happens if the target is debarred or has no such buff, and
 * OnDisable changes nothing back.
 */
using UnityEngine;

public class TimeOffsetBuff : Buff //濒死时间减免
{
    private float[] _values;
    private float _timeOffset;
    private BuffModifyType _modifyType;

    // 构造函数
    public TimeOffsetBuff()
    {
    }
    public TimeOffsetBuff(int id, float[] duration, int descId, int fxId, int flag, float[] timeOffset, BuffModifyType modifyType)
        : base(id, duration, descId, fxId, flag)
    {
        _values = timeOffset;
        _modifyType = modifyType;
    }

    // 成员属性
    public float[] Values
    {
        get { return _values; }
        set { _values = value; }
    }

    public BuffModifyType ChangeType
    {
        get { return _modifyType; }
        set { _modifyType = value; }
    }

    public void Init(int id, float[] duration, int descId, int fxId, int flag, float[] timeOffset, BuffModifyType modifyType)
    {
        Init(id, duration, descId, fxId, flag);
        _values = timeOffset;
        _modifyType = modifyType;
    }

    public override Buff DeepClone()
    {
        return new TimeOffsetBuff(Id, Duration, DescId, FxId, Flag, _values, _modifyType);
    }

    public override void DeepClone(Buff buff)
    {
        TimeOffsetBuff buf = buff as TimeOffsetBuff;
        buf.Init(Id, Duration, DescId, FxId, Flag, _values, _modifyType);
    }

    protected override void OnInit()
    {
        // ResetToInit never reads the offset, so _values is not read in that mode.
        if (ChangeType == BuffModifyType.ResetToInit) return;

        int level = this.Level;
        if (level > _values.Length)
        {
            if (Global.DEBUG) Debug.LogWarning(string.Format("TimeOffsetBuff {0}, No value for level {1}", Id, Level));
            // Levels above the array use the last entry; Level is expected to be at least 1.
            level = _values.Length;
        }

        _timeOffset = _values[level - 1];
    }

    protected override void OnEnable()
    {
        // A debarred target ignores the buff entirely, in every mode.
        bool IsDebar = _target.Actor.SpecialState.IsDebar;
        if (IsDebar)
        {
            if (Global.DEBUG) Debug.Log($"{TargetCharName}被灵魂禁锢 无法触发buff:{Id}");
            return;
        }

        var buff = _target.GetBuff(BuffType.FadeToBlackBuff);
        if (buff!=null)
        {
            // The old value is kept only for the debug log.
            var lasttime = buff.LeftTime;
            if (ChangeType == BuffModifyType.Add)
            {
                // For example, with 5 s left and an offset of 3, the time becomes 8 s.
                buff.ResetLeftTime(_timeOffset + lasttime);
                 if (Global.DEBUG) Debug.Log($"{TargetCharName}增加存活时间（原始:{lasttime},增加{_timeOffset}s,当前:{buff.LeftTime}s) time:{Singleton<TimeManager>.Instance.SystemTimeInt}");
            }
            else if (ChangeType == BuffModifyType.Reset)
            {
                // The offset replaces the remaining time; with an offset of 3 it becomes 3 s
                // whatever was left.
                buff.ResetLeftTime(_timeOffset);
                 if (Global.DEBUG) Debug.Log($"{TargetCharName}重置存活时间（原始:{lasttime},当前:{buff.LeftTime}s) time:{Singleton<TimeManager>.Instance.SystemTimeInt}");
            }
            else if (ChangeType == BuffModifyType.ResetToInit)
            {
                // The current LeftTime is passed back unchanged, so the result depends only on
                // what ResetLeftTime does with its own value.
                buff.ResetLeftTime(buff.LeftTime);
                 if (Global.DEBUG) Debug.Log($"{TargetCharName}重置存活时间（原始:{lasttime},当前:{buff.LeftTime}s) time:{Singleton<TimeManager>.Instance.SystemTimeInt}");
            }
        }
    }

    protected override void OnDisable()
    {
    }

    public override bool IsOverlapped { get { return true; } }
}
