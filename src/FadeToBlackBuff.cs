/*
 * Runs a countdown buff whose LeftTime comes from a value set through InitLeftTime and set back to
 * zero in OnInit. When the buff is disabled, it marks the actor so its attributes are not reset,
 * then deals damage equal to the actor's current health through OnDOT, with the caster as the
 * source. Ticks only log the remaining duration in debug builds.
 */
using UnityEngine;

public class FadeToBlackBuff : Buff //濒死
{
    private float _initLeftTime;

    public FadeToBlackBuff()
    {
    }

    public FadeToBlackBuff(int id, float[] duration, int descId, int fxId, int flag)
    : base(id, duration, descId, fxId, flag)
    {
    }

    public override BuffType BaseType { get { return BuffType.FadeToBlackBuff; } }

    protected override void OnInit()
    {
        _initLeftTime = 0f;
    }

	/// <summary>
	/// Reports _initLeftTime instead of DurationLeft; TimeOffsetBuff reads this value when it works
	/// out a new remaining time.
	/// </summary>
	public override float LeftTime {
        get {
            return _initLeftTime;
        }
	}

    protected override void InitLeftTime(float initLeftTime)
    {
        _initLeftTime = initLeftTime;
    }

    public override Buff DeepClone()
    {
        return new FadeToBlackBuff(Id, Duration, DescId, FxId, Flag);
    }

    public override void DeepClone(Buff buff)
    {
        FadeToBlackBuff buf = buff as FadeToBlackBuff;
        buf.Init(Id, Duration, DescId, FxId, Flag);
    }

    protected override void OnTick(float delta)
    {
        if (Global.DEBUG) Debug.Log(string.Format("{0} 死亡倒计时:{1}s time:{2}", TargetCharName, Mathf.CeilToInt(DurationLeft),Singleton<TimeManager>.Instance.SystemTimeInt));
    }

    protected override void OnEnable()
    {

    }

    protected override void OnDisable()
    {
        // The flag is set before the damage call, so it is already in place while OnDOT runs.
        _target.Actor.SpecialState.IsFobidResetAttribute = true;
        ActorBasicState actor = _target.Actor;
        float health = actor.Health;
        // The amount is the actor's whole current health, read just before the call.
        actor.OnDOT(_caster, health);
    }

    public override bool IsOverlapped { get { return true; } }
}
