/*
 * Heals the buffed actor each time it lands a qualifying hit, by the injury last dealt times a
 * factor that grows with stacks. OnInit adds a stack up to the level's maxOverlayCount and
 * recomputes the factor from the level's BuffValue. OnEnable subscribes OnHit to the target's
 * OnHitEvent, and OnDisable unsubscribes and clears the stack count. RecoverType is a flag set
 * that chooses whether normal hits, DOT hits or both trigger the heal.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class HitRecoverHpBuff : Buff
{
	public HitRecoverHpBuff()
	{
	}

	public HitRecoverHpBuff(int id, float[] duration, int descId, int fxId, int flag, BuffValue[] values, HitRecoverHpBuff.Type recoverType) : base(id, duration, descId, fxId, flag)
	{
		this._values = values;
		this._recoverType = recoverType;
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

	public HitRecoverHpBuff.Type RecoverType
	{
		get
		{
			return this._recoverType;
		}
		set
		{
			this._recoverType = value;
		}
	}

	public void Init(int id, float[] duration, int descId, int fxId, int flag, BuffValue[] values, HitRecoverHpBuff.Type recoverType)
	{
		this.Init(id, duration, descId, fxId, flag);
		this._values = values;
		this._recoverType = recoverType;
	}

	public override Buff DeepClone()
	{
		return new HitRecoverHpBuff(base.Id, base.Duration, base.DescId, base.FxId, base.Flag, this._values, this._recoverType);
	}

	public override void DeepClone(Buff buff)
	{
		HitRecoverHpBuff hitRecoverHpBuff = buff as HitRecoverHpBuff;
		hitRecoverHpBuff.Init(base.Id, base.Duration, base.DescId, base.FxId, base.Flag, this._values, this._recoverType);
	}

	protected override void OnInit()
	{
		// Stacks stop at the level's cap; after that, OnInit calls only refresh the factor.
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
			// The factor is baseValue plus one increment per stack beyond the first: base 0.1,
			// increment 0.05 and three stacks give 0.1 + 0.05 * 2 = 0.2.
			this._curFactor = buffValue.baseValue + buffValue.increment * (float)(this._overlayCount - 1);
		}
	}

	protected override void OnEnable()
	{
		this._target.OnHitEvent += this.OnHit;
	}

	protected override void OnDisable()
	{
		this._target.OnHitEvent -= this.OnHit;
		this._overlayCount = 0;
	}

	private void OnHit(BaseAttackState attack, HitType hitType)
	{
		// Trigger hits never heal; Normal hits need the Hit flag, DOT hits need the DOT flag, and
		// any other HitType passes this check.
		if (hitType == HitType.Trigger || (hitType == HitType.Normal && (this._recoverType & HitRecoverHpBuff.Type.Hit) == (HitRecoverHpBuff.Type)0) || (hitType == HitType.DOT && (this._recoverType & HitRecoverHpBuff.Type.DOT) == (HitRecoverHpBuff.Type)0) || this._target == null)
		{
			return;
		}
		ActorAttackState actorAttackState = this._target.Sufferer as ActorAttackState;
		if (actorAttackState != null)
		{
			ActorBasicState actor = this._target.Actor;
			// The heal is the LastInjury of the Sufferer's actor times the factor: 200 injury at
			// factor 0.2 gives 40, and HpRecoverEnhancement 0.5 raises it to 60. A negative amount
			// skips the enhancement and is applied as is.
			float num = actorAttackState.Actor.LastInjury * this._curFactor;
			if (num > 0f)
			{
				num *= actor.HpRecoverEnhancement + 1f;
			}
			actor.ModifyHealth(num, false, false);
		}
	}

	public override string GetDesc(int level)
	{
		float num = 0f;
		float num2 = 0f;
		// Format arguments are the absolute base value, absolute increment, duration and max
		// stacks; a level beyond the array leaves the first two at 0.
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

	private HitRecoverHpBuff.Type _recoverType;

	[Flags]
	public enum Type
	{
		Hit = 1,
		DOT = 2
	}
}
