/*
 * Holds one block of settings keyed by MainId in ExploreCopySettings. It has int limits and
 * counts, two int arrays, a raw ClearReward string and a RewardItem array, all as get/set
 * properties over Unity-serialized private fields. Nothing here parses, clamps or validates the
 * values.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ExploreCopySetting
{
	/// <summary>
	/// Key for ExploreCopySettings; duplicates make its rebuild throw.
	/// </summary>
	[SerializeField] private int _mainId;
	[SerializeField] private int _openLevel;
	[SerializeField] private int _battleCountDown;
	[SerializeField] private int _useLevel;
	/// <summary>
	/// Array fields keep the length they were loaded with. Anything indexing them must check bounds
	/// itself, since nothing here clamps the way ExceedGrowthSetting.GetBaseGrowth does.
	/// </summary>
	[SerializeField] private int[] _hpColor;
	[SerializeField] private int _enemyHpRecovery;
	[SerializeField] private int _activityName;
	[SerializeField] private int _rankNumbers;
	[SerializeField] private int _skipHealthCost;
	[SerializeField] private int _skipTimes;
	/// <summary>
	/// Raw string, while the boss reward further down is already a RewardItem array.
	/// </summary>
	[SerializeField] private string _clearReward;
	[SerializeField] private int _dailyFreeTimes;
	/// <summary>
	/// An int array, unlike the single DailyFreeTimes count beside it.
	/// </summary>
	[SerializeField] private int[] _dailyPayTimes;
	[SerializeField] private RewardItem[] _realBossReward;

	public int MainId
	{
		get { return _mainId; }
		set { _mainId = value; }
	}

	public int OpenLevel
	{
		get { return _openLevel; }
		set { _openLevel = value; }
	}

	public int BattleCountDown
	{
		get { return _battleCountDown; }
		set { _battleCountDown = value; }
	}

	public int UseLevel
	{
		get { return _useLevel; }
		set { _useLevel = value; }
	}

	public int[] HpColor
	{
		get { return _hpColor; }
		set { _hpColor = value; }
	}

	public int EnemyHpRecovery
	{
		get { return _enemyHpRecovery; }
		set { _enemyHpRecovery = value; }
	}

	public int ActivityName
	{
		get { return _activityName; }
		set { _activityName = value; }
	}

	public int RankNumbers
	{
		get { return _rankNumbers; }
		set { _rankNumbers = value; }
	}

	public int SkipHealthCost
	{
		get { return _skipHealthCost; }
		set { _skipHealthCost = value; }
	}

	public int SkipTimes
	{
		get { return _skipTimes; }
		set { _skipTimes = value; }
	}

	public string ClearReward
	{
		get { return _clearReward; }
		set { _clearReward = value; }
	}

	public int DailyFreeTimes
	{
		get { return _dailyFreeTimes; }
		set { _dailyFreeTimes = value; }
	}

	public int[] DailyPayTimes
	{
		get { return _dailyPayTimes; }
		set { _dailyPayTimes = value; }
	}

	public RewardItem[] RealBossReward
	{
		get { return _realBossReward; }
		set { _realBossReward = value; }
	}
}
