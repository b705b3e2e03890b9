/*
 * Extends the battle time limit by a per-level amount. OnInit reads the float for the current
 * Level from the values array, and OnEnable passes it to BattleStatisticsManager.AddTimeLimit, so
 * OnInit must run before OnEnable.
 */
using UnityEngine;
using UnityEngine.Scripting;

public class BattleTimeLimitBuff : SceneBuff
{
	public BattleTimeLimitBuff()
	{
	}

	public BattleTimeLimitBuff(int id, float[] duration, int descId, int fxId, int flag, float[] values) : base(id, duration, descId, fxId, flag)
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
		// The clone is given the same values array reference, not a copy of its contents.
		return new BattleTimeLimitBuff(base.Id, base.Duration, base.DescId, base.FxId, base.Flag, this._values);
	}

	public override void DeepClone(SceneBuff buff)
	{
		BattleTimeLimitBuff battleTimeLimitBuff = buff as BattleTimeLimitBuff;
		battleTimeLimitBuff.Init(base.Id, base.Duration, base.DescId, base.FxId, base.Flag, this._values);
	}

	public override SceneBuff.SceneBuffType BaseType
	{
		get
		{
			return SceneBuff.SceneBuffType.BattleTimeLimitBuff;
		}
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
		// Levels past the end of the array fall back to the last entry; with three values, Level 5
		// reads index 2.
		if (num > this._values.Length)
		{
			if (Global.DEBUG)
			{
				Debug.LogWarning(string.Format("TimeOffsetBuff {0}, No value for level {1}", this.Id, this.Level));
			}
			num = this._values.Length;
		}
		this._timeOffset = this._values[num - 1];
	}

	protected override void OnEnable()
	{
		// Each OnEnable call adds the offset again.
		Singleton<BattleStatisticsManager>.Instance.AddTimeLimit(this._timeOffset);
	}

	private float[] _values;

	private float _timeOffset;
}
