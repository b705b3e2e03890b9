/*
 * Sets the target actor's unbeatable state to true when enabled and to false when disabled,
 * logging both in debug builds. The description formats the duration for the requested level.
 */
using UnityEngine;

public class UnbeatableBuff : Buff //无敌Buff
{
    public UnbeatableBuff()
    {
    }

    public UnbeatableBuff(int id, float[] duration, int descId, int fxId, int flag)
        : base(id, duration, descId, fxId, flag)
    {
    }

    /// <summary>
    /// Ticks only log the remaining DurationLeft in debug builds.
    /// </summary>
    protected override void OnTick(float delta)
    {
        if (Global.DEBUG) Debug.Log(string.Format("actor:{0} 取消无敌倒计时;{1}s", _target.Actor.ActorName, DurationLeft));
    }

    public override Buff DeepClone() //拷贝函数
    {
        return new UnbeatableBuff(Id, Duration, DescId, FxId, Flag);
    }

    public override void DeepClone(Buff buff)
    {
        // No fields beyond the base ones exist, so Init is called on the given buff without a
        // cast.
        buff.Init(Id, Duration, DescId, FxId, Flag);
    }

    protected override void OnEnable()
    {
        if (Global.DEBUG) Debug.Log(string.Format("actor:{0} 设置无敌", _target.Actor.ActorName));
        _target.Actor.SetUnbeatable(true);
    }

    protected override void OnDisable()
    {
        if (Global.DEBUG) Debug.Log(string.Format("actor:{0} 取消无敌", _target.Actor.ActorName));
        _target.Actor.SetUnbeatable(false);
    }

    public override string GetDesc(int level)
    {
        float duration = GetDuration(level);

        // The level's duration is the only value placed in the localized text.
        return string.Format(LanUtil.GetLanStr(DescId), duration);
    }
}
