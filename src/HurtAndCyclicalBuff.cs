/*
 * Deals a one-off amount of damage when enabled and a capped damage-over-time amount on each tick;
 * either can be skipped while the target dashes, is invincible or defends. Per-level Values are
 * kept encoded: Encrypt rewrites the stored array in place, and OnInit decodes the level's entry
 * into a fresh Values through Decrypt before SetCurData turns the percentages into absolute
 * amounts. OnEnable, which OnReset simply calls, applies the immediate amount. OnTick applies the
 * sustained amount through OnDOT, and OnDisable zeroes both.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.Scripting;

public class HurtAndCyclicalBuff : Buff
{
	public HurtAndCyclicalBuff()
	{
	}

	public HurtAndCyclicalBuff(int id, float[] duration, int descId, int fxId, int flag, float interval, HurtAndCyclicalBuff.Values[] value, int duckImmed, int duckSus, HurtAndCyclicalBuff.ImmediateInjury immedType) : base(id, duration, descId, fxId, flag)
	{
		this._duckImmed = duckImmed;
		this._duckSused = duckSus;
		this._immedType = immedType;
		this._value = value;
		this._interval = interval;
		// The same interval is mirrored into UpdateInterval; setting Interval later through the
		// property does not update it.
		this.UpdateInterval = this._interval;
	}

	public float Interval
	{
		get
		{
			return this._interval;
		}
		set
		{
			this._interval = value;
		}
	}

	public HurtAndCyclicalBuff.Values[] Value
	{
		get
		{
			return this._value;
		}
		set
		{
			this._value = value;
		}
	}

	public int DuckSused
	{
		get
		{
			return this._duckSused;
		}
		set
		{
			this._duckSused = value;
		}
	}

	public HurtAndCyclicalBuff.ImmediateInjury ImmedType
	{
		get
		{
			return this._immedType;
		}
		set
		{
			this._immedType = value;
		}
	}

	public int DuckImmed
	{
		get
		{
			return this._duckImmed;
		}
		set
		{
			this._duckImmed = value;
		}
	}

	public void Init(int id, float[] duration, int descId, int fxId, int flag, float interval, HurtAndCyclicalBuff.Values[] value, int duckImmed, int duckSus, HurtAndCyclicalBuff.ImmediateInjury immedType)
	{
		this.Init(id, duration, descId, fxId, flag);
		this._duckImmed = duckImmed;
		this._duckSused = duckSus;
		this._immedType = immedType;
		this._value = value;
		this._interval = interval;
		this.UpdateInterval = this._interval;
	}

	public override Buff DeepClone()
	{
		// The clone shares the same Values array reference, so an array already encoded by Encrypt
		// stays encoded in the clone.
		return new HurtAndCyclicalBuff(base.Id, base.Duration, base.DescId, base.FxId, base.Flag, this.Interval, this.Value, this.DuckImmed, this.DuckSused, this.ImmedType);
	}

	public override void DeepClone(Buff buff)
	{
		HurtAndCyclicalBuff hurtAndCyclicalBuff = buff as HurtAndCyclicalBuff;
		hurtAndCyclicalBuff.Init(base.Id, base.Duration, base.DescId, base.FxId, base.Flag, this._interval, this._value, this._duckImmed, this._duckSused, this._immedType);
	}

	protected override void OnInit()
	{
		int num = this.Level;
		if (num > this._value.Length)
		{
			if (Global.DEBUG)
			{
				Debug.LogWarning(string.Format("HurtAndCyclicalBuff {0}, No value for level {1}", this.Id, this.Level));
			}
			// A level past the array uses the last entry.
			num = this._value.Length;
		}
		this.SetCurData(HurtAndCyclicalBuff.Decrypt(this._value[num - 1]));
	}

	public static HurtAndCyclicalBuff.Values Decrypt(HurtAndCyclicalBuff.Values value)
	{
		// Returns a new object, leaving the stored, encoded entry unchanged.
		return new HurtAndCyclicalBuff.Values
		{
			immediatePct = SceneBuff.Decrypt(value.immediatePct),
			maxSusValue = SceneBuff.Decrypt(value.maxSusValue),
			sustainedPct = SceneBuff.Decrypt(value.sustainedPct)
		};
	}

	private void SetCurData(HurtAndCyclicalBuff.Values value)
	{
		if (this._immedType == HurtAndCyclicalBuff.ImmediateInjury.TARGETHP)
		{
			// The basis for immediate damage depends on ImmedType: the target's max health, the
			// caster's Atk or the caster's max health, times immediatePct.
			this._curImmedHurt = this._target.Actor.MaxHealth * value.immediatePct;
		}
		else if (this._immedType == HurtAndCyclicalBuff.ImmediateInjury.SELFATTACK)
		{
			this._curImmedHurt = this._caster.Atk * value.immediatePct;
		}
		else if (this._immedType == HurtAndCyclicalBuff.ImmediateInjury.SELFHP)
		{
			this._curImmedHurt = this._caster.Actor.MaxHealth * value.immediatePct;
		}
		// Negated so ModifyHealth subtracts it: target max health 10000 and immediatePct 0.05 give
		// -500.
		this._curImmedHurt *= -1f;
		float num = this._target.Actor.MaxHealth * value.sustainedPct;
		// Sustained damage is the target's max health times sustainedPct, capped at maxSusValue:
		// 10000 * 0.02 = 200, and a cap of 150 gives 150.
		this._curSusedHurt = ((num <= value.maxSusValue) ? num : value.maxSusValue);
	}

	protected override void OnEnable()
	{
		bool flag = false;
		// Bits follow DuckImmediate: 1 skips while invincible, 2 while in Dash, 4 while in Defend.
		// Any one matching condition cancels the hit, and 0 never cancels it.
		if (this._duckImmed != 0)
		{
			if ((this._duckImmed & 2) > 0 && this._target.Actor.IsInState(ActorBaseState.Dash))
			{
				flag = true;
			}
			if ((this._duckImmed & 1) > 0 && this._target.Actor.IsInvincible)
			{
				flag = true;
			}
			if ((this._duckImmed & 4) > 0 && this._target.Actor.IsInState(ActorBaseState.Defend))
			{
				flag = true;
			}
		}
		if (!flag)
		{
			this._target.Actor.ModifyHealth(this._curImmedHurt, false, false);
		}
	}

	protected override void OnTick(float delta)
	{
		ActorBasicState actor = this._target.Actor;
		// A target at exactly zero health takes no further ticks.
		if (actor.Health == 0f)
		{
			return;
		}
		bool flag = false;
		// Uses the same bit layout as DuckSustained, checked afresh on every tick.
		if (this._duckSused != 0)
		{
			if ((this._duckSused & 2) > 0 && this._target.Actor.IsInState(ActorBaseState.Dash))
			{
				flag = true;
			}
			if ((this._duckSused & 1) > 0 && this._target.Actor.IsInvincible)
			{
				flag = true;
			}
			if ((this._duckSused & 4) > 0 && this._target.Actor.IsInState(ActorBaseState.Defend))
			{
				flag = true;
			}
		}
		if (!flag)
		{
			BuffManager instance = Singleton<BuffManager>.Instance;
			// CurBuffId names this buff for the duration of the OnDOT call and is cleared straight
			// after.
			instance.CurBuffId = this.Id;
			// The mitigation applies once to each tick's damage.
			actor.OnDOT(this._caster, this._curSusedHurt * actor.FinalMitigationSoulPressHurtPct, false, ActorBasicState.HpChangeMiscType.Default);
			instance.CurBuffId = 0;
		}
	}

	public override void Encrypt()
	{
		this.Encrypt(this._value);
	}

	protected override void OnReset()
	{
		// A reset applies the immediate damage again, subject to the same dodge checks.
		this.OnEnable();
	}

	public void Encrypt(HurtAndCyclicalBuff.Values[] values)
	{
		int num = values.Length;
		for (int i = 0; i < num; i++)
		{
			HurtAndCyclicalBuff.Values values2 = values[i];
			// Each float is replaced by the integer result of ObscuredFloat.Encrypt, reinterpreted
			// bit for bit as a float, so the stored numbers are not usable until decoded.
			values2.immediatePct = System.BitConverter.Int32BitsToSingle(ObscuredFloat.Encrypt(values2.immediatePct));
			values2.sustainedPct = System.BitConverter.Int32BitsToSingle(ObscuredFloat.Encrypt(values2.sustainedPct));
			values2.maxSusValue = System.BitConverter.Int32BitsToSingle(ObscuredFloat.Encrypt(values2.maxSusValue));
			values[i] = values2;
		}
	}

	protected override void OnDisable()
	{
		this._curImmedHurt = 0f;
		this._curSusedHurt = 0f;
	}

	private int _duckImmed;

	private int _duckSused;

	private HurtAndCyclicalBuff.ImmediateInjury _immedType;

	private HurtAndCyclicalBuff.Values[] _value;

	private float _curImmedHurt;

	private float _curSusedHurt;

	private float _interval;

	public enum ImmediateInjury
	{
		TARGETHP = 1,
		SELFHP,
		SELFATTACK
	}

	public enum DuckImmediate
	{
		None = 0,
		Invincible = 1,
		Dash = 2,
		Block = 4
	}

	public enum DuckSustained
	{
		None = 0,
		Invincible = 1,
		Dash = 2,
		Block = 4
	}

	public class Values
	{
		public Values(float immediatePct, float sustainedPct, float maxSusValue)
		{
			this.immediatePct = immediatePct;
			this.sustainedPct = sustainedPct;
			this.maxSusValue = maxSusValue;
		}

		public Values()
		{
		}

		[Preserve]
		public float immediatePct;

		[Preserve]
		public float sustainedPct;

		[Preserve]
		public float maxSusValue;
	}
}
