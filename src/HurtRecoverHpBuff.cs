/*
 * Heals the buffed actor whenever it is hurt, by the smaller of a stack-scaled share of its max
 * health and its LastHurtRecoverHp. OnInit adds a stack up to the level's cap and recomputes the
 * factor. OnEnable turns on the actor's hurt-recover flag and subscribes OnHurt, and OnDisable
 * undoes both and clears the stack count.
 */
using UnityEngine;

public class HurtRecoverHpBuff : Buff
{
	public HurtRecoverHpBuff()
	{
	}

	public HurtRecoverHpBuff(int id, float[] duration, int descId, int fxId, int flag, BuffValue[] values) : base(id, duration, descId, fxId, flag)
	{
		this._values = values;
	}

	public BuffValue[] Values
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

	public void Init(int id, float[] duration, int descId, int fxId, int flag, BuffValue[] values)
	{
		this.Init(id, duration, descId, fxId, flag);
		this._values = values;
	}

	public override Buff DeepClone()
	{
		return new HurtRecoverHpBuff(base.Id, base.Duration, base.DescId, base.FxId, base.Flag, this._values);
	}

	public override void DeepClone(Buff buff)
	{
		HurtRecoverHpBuff hurtRecoverHpBuff = buff as HurtRecoverHpBuff;
		hurtRecoverHpBuff.Init(base.Id, base.Duration, base.DescId, base.FxId, base.Flag, this._values);
	}

	protected override void OnInit()
	{
		// The stack count rises by one per OnInit until it reaches the level's maxOverlayCount.
		if (this._overlayCount < this.GetMaxOverlayCount(this.Level))
		{
			this._overlayCount++;
		}
		if (this.Level > this._values.Length)
		{
			this._curFactor = 0f;
			if (Global.DEBUG)
			{
				Debug.LogWarning(string.Format("Can't find curFactor:{0}", this.Level));
			}
		}
		else
		{
			BuffValue buffValue = this._values[this.Level - 1];
			// The factor is baseValue plus one increment per extra stack; a level beyond the array
			// sets it to 0, so OnHurt heals nothing.
			this._curFactor = buffValue.baseValue + buffValue.increment * (float)(this._overlayCount - 1);
		}
	}

	protected override void OnEnable()
	{
		this._target.Actor.ActorStateProxy.SetEnbaleHurtRecoverHp(true);
		this._target.OnHurtEvent += this.OnHurt;
	}

	protected override void OnDisable()
	{
		this._target.OnHurtEvent -= this.OnHurt;
		this._overlayCount = 0;
		this._target.Actor.ActorStateProxy.SetEnbaleHurtRecoverHp(false);
	}

	protected override void OnTick(float delta)
	{
		// Only logs the remaining duration in debug builds; the tick changes no state.
		if (Global.DEBUG)
		{
			Debug.Log(string.Format("HurtRecoverHpBuff 剩余时间：{0} time:{1}", this.DurationLeft, Singleton<TimeManager>.Instance.SystemTimeInt));
		}
	}

	private void OnHurt()
	{
		ActorBasicState actor = this._target.Actor;
		// Example: max health 5000 and factor 0.1 allow 500, but LastHurtRecoverHp 300 caps the
		// heal at 300; a zero or negative result heals nothing.
		float num = Mathf.Min(actor.MaxHealth * this._curFactor, actor.LastHurtRecoverHp);
		if (num > 0f)
		{
			if (Global.DEBUG)
			{
				Debug.Log(string.Format("{0}受伤回生命:{1} 当前角色最大血量:{2} 伤害量:{3} buff系数:{4} buff等级:{5}", new object[]
				{
					actor.ActorName,
					num,
					actor.MaxHealth,
					actor.LastHurtRecoverHp,
					this._curFactor,
					this.Level
				}));
			}
			actor.ModifyHealth(num, false, false);
		}
	}

	public override string GetDesc(int level)
	{
		float num = 0f;
		float num2 = 0f;
		// Format arguments are the absolute base value, absolute increment, duration and max
		// stacks, with zeros for a level past the array.
		if (level <= this._values.Length)
		{
			BuffValue buffValue = this._values[level - 1];
			num = Mathf.Abs(buffValue.baseValue);
			num2 = Mathf.Abs(buffValue.increment);
		}
		float duration = this.GetDuration(level);
		return string.Format(LanUtil.GetLanStr(this.DescId), new object[]
		{
			num,
			num2,
			duration,
			this.GetMaxOverlayCount(level)
		});
	}

	public override bool IsOverlapped
	{
		get
		{
			return true;
		}
	}

	public override int OverlayCount
	{
		get
		{
			return this._overlayCount;
		}
	}

	public override int MaxOverlayCount
	{
		get
		{
			return this.GetMaxOverlayCount(this.Level);
		}
	}

	private int GetMaxOverlayCount(int level)
	{
		if (level <= this._values.Length)
		{
			return this._values[level - 1].maxOverlayCount;
		}
		if (Global.DEBUG)
		{
			Debug.LogWarning(string.Format("Can't find maxOverlayCount level:{0}", level));
		}
		// Levels past the array reuse the last entry's cap.
		return this._values[this._values.Length - 1].maxOverlayCount;
	}

	private BuffValue[] _values;

	private float _curFactor;

	private int _overlayCount;
}
