/*
 * Kills one live actor of the target camp each time a per-level interval of buff time passes.
 * OnInit picks the interval for the current Level, and OnEnable stamps the start time from
 * TimeManager.BuffFixedTime. OnTick compares the elapsed time against the interval and calls
 * KillOneActor.
 */
using UnityEngine;
using UnityEngine.Scripting;

public class RandomKillBuff : SceneBuff
{
	public RandomKillBuff()
	{
	}

	public RandomKillBuff(int id, float[] duration, int descId, int fxId, int flag, float[] values) : base(id, duration, descId, fxId, flag)
	{
		this._values = values;
	}

	public void Init(int id, float[] duration, int descId, int fxId, int flag, float[] values)
	{
		this.Init(id, duration, descId, fxId, flag);
		this._values = values;
	}

	public override SceneBuff DeepClone()
	{
		return new RandomKillBuff(base.Id, base.Duration, base.DescId, base.FxId, base.Flag, this._values);
	}

	public override SceneBuff.SceneBuffType BaseType
	{
		get
		{
			return SceneBuff.SceneBuffType.RandomKillBuff;
		}
	}

	public override void DeepClone(SceneBuff buff)
	{
		RandomKillBuff randomKillBuff = buff as RandomKillBuff;
		randomKillBuff.Init(base.Id, base.Duration, base.DescId, base.FxId, base.Flag, this._values);
	}

	public float[] Values
	{
		get
		{
			return this._values;
		}
		set
		{
			this._values = value;
		}
	}

	protected override void OnInit()
	{
		int num = this.Level;
		if (this.Level > this._values.Length && Global.DEBUG)
		{
			Debug.LogWarning(string.Format("RandomKillBuff {0}, No _value for level {1}", this.Id, this.Level));
		}
		if (num > this._values.Length)
		{
			if (Global.DEBUG)
			{
				Debug.LogWarning(string.Format("TimeOffsetBuff {0}, No value for level {1}", this.Id, this.Level));
			}
			// Levels past the array use the last interval.
			num = this._values.Length;
		}
		this._timeOffset = this._values[num - 1];
	}

	protected override void OnEnable()
	{
		this._lasExecuteTime = Singleton<TimeManager>.Instance.BuffFixedTime;
	}

	protected override void OnTick(float delta)
	{
		float buffFixedTime = Singleton<TimeManager>.Instance.BuffFixedTime;
		// Fires only when strictly more than the interval has passed, then restarts from the
		// current time: with interval 5, enabled at 10, it fires at the first tick after 15, say
		// 15.02, and next after 20.02.
		if (buffFixedTime - this._lasExecuteTime > this._timeOffset)
		{
			this._lasExecuteTime = buffFixedTime;
			this.KillOneActor();
		}
	}

	private void KillOneActor()
	{
		Camp targetCamp = this.GetTargetCamp();
		ActorBasicState actorBasicState = Singleton<LevelManager>.Instance.FindOneLiveActor(targetCamp);
		if (actorBasicState == null)
		{
			// No live actor means no kill this round, though the timer has already restarted.
			return;
		}
		float health = actorBasicState.Health;
		// Deals the actor's whole current health as DOT, with the actor's own Attack as the
		// source, then lets SceneBuffUtil apply the buff's effect to it.
		actorBasicState.OnDOT(actorBasicState.Attack, health, false, ActorBasicState.HpChangeMiscType.Default);
		Singleton<SceneBuffUtil>.Instance.BuffTakeEffect(this, actorBasicState);
	}

	private float[] _values;

	private float _timeOffset;

	private float _lasExecuteTime;
}
